/*
 * Keeps a list of name and target pairs in a list view and saves it as comma-separated lines in a
 * text file in the user's Documents folder. It also writes an NFC tag that names the selected
 * entry by its position in the list. The constructor reads that file, or seeds a default list and
 * saves it at once. Each handler that changes the list then re-stripes the rows with changeColor
 * and rewrites the whole file with Write_all_intofile. Writing a tag publishes a binary NDEF
 * message, and the DeviceDeparted handler, driven by nfc_write_flag, reports success and stops
 * publishing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Windows.Storage;
using NFCALA.Properties;

using Windows.Networking.Proximity;
using Windows.Storage.Streams;
using Windows.UI.Popups;


namespace NFCALA
{
    public class SingalAdd : Form
    {
        /// <summary>
        /// The leading backslash is needed because the name is joined to temp_path by plain string
        /// concatenation.
        /// </summary>
        private string NFC_list_file = "\\nfc1list.txt";
        string temp_path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
       
        /// <summary>
        /// Write state: 0 is idle, 1 means the record is being built and published, and 2 means the
        /// user has been prompted; only state 2 lets a tag departure count as a finished write.
        /// </summary>
        private int nfc_write_flag=0;
        /// <summary>
        /// Id returned by PublishBinaryMessage, kept so the publication can be stopped before the
        /// next write and after a successful one.
        /// </summary>
        private long NFC_writeID;
        private Windows.Networking.Proximity.ProximityDevice _proximityDevice = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView AlistView;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox ProfilecomboBox;
        private System.Windows.Forms.Button Del_Btn;
        private System.Windows.Forms.Button Add_Btn;
        private System.Windows.Forms.ContextMenuStrip MAcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem Edit;
        private System.Windows.Forms.ToolStripMenuItem Delete;
        private System.Windows.Forms.Button BTN_WriteNFC;
        private System.Windows.Forms.Button BTN_EraseNFC;

        /// <summary>
        /// InitializeComponent sets the list view to Tile; it is switched to Details here so the
        /// two columns show.
        /// </summary>
        public SingalAdd()
        {
            InitializeComponent();
            
            AlistView.View = System.Windows.Forms.View.Details;
            AlistView.FullRowSelect = true;
            // A width of -2 sizes each column to fit its header text.
            this.AlistView.Columns.Add("Name", -2, HorizontalAlignment.Left);
            this.AlistView.Columns.Add("Execution file name", -2, HorizontalAlignment.Left);
            if (System.IO.File.Exists(temp_path + NFC_list_file))
            {
                string[] localLines = System.IO.File.ReadAllLines(temp_path + NFC_list_file);
                foreach (var item in localLines)
                {

                    // Splits at the first comma only, so "Map,Maps" gives name "Map" and target
                    // "Maps"; a target may contain commas, and a line with no comma is skipped.
                    int i = item.IndexOf(',');
                    if (i != -1)
                    {
                        string left_str = item.Substring(0, i);
                        string right_str = item.Substring(i + 1);

                        ListViewItem item1 = new ListViewItem(left_str);
                        item1.SubItems.Add(right_str);
                        this.AlistView.Items.Add(item1);
                    }
                }

            }
            else
            {
                // With no saved file, seven default entries are added and written out, so the next
                // start reads them from disk.
                ListViewItem item1 = new ListViewItem("lock");
                item1.SubItems.Add("lock");
                this.AlistView.Items.Add(item1);
                item1 = new ListViewItem("Weather");
                item1.SubItems.Add("Weather");
                this.AlistView.Items.Add(item1);
                item1 = new ListViewItem("Map");
                item1.SubItems.Add("Maps");
                this.AlistView.Items.Add(item1);
                item1 = new ListViewItem("E-Mail");
                item1.SubItems.Add("Mail");
                this.AlistView.Items.Add(item1);
                item1 = new ListViewItem("Sport news");
                item1.SubItems.Add("sports");
                this.AlistView.Items.Add(item1);
                item1 = new ListViewItem("Finance news");
                item1.SubItems.Add("finance");
                this.AlistView.Items.Add(item1);
                item1 = new ListViewItem("Internet phone");
                item1.SubItems.Add("skype");
                this.AlistView.Items.Add(item1);
                Write_all_intofile();
            }
            // Runs after all rows are loaded, so the first column fits its longest name.
            AlistView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
            changeColor();

        }
        /// <summary>
        /// Rewrites the file from scratch: the old file is deleted, the first row creates it with
        /// WriteAllText, and later rows are appended. An empty list leaves no file, so the next
        /// start seeds the defaults again.
        /// </summary>
        private void Write_all_intofile()
        {
            if (!Directory.Exists(temp_path))//判断是否存在      
            {
                Directory.CreateDirectory(temp_path);//创建目录      
            }
            if (System.IO.File.Exists(temp_path + NFC_list_file))
            {
                System.IO.File.Delete(temp_path + NFC_list_file);
            }
            for (int i = 0; i < AlistView.Items.Count; i++)
            {
                // Each row is stored as "name,target"; a comma inside a name would move the split
                // point when the file is read back.
                string writestr = AlistView.Items[i].SubItems[0].Text + "," + AlistView.Items[i].SubItems[1].Text;
                if (!System.IO.File.Exists(temp_path + NFC_list_file))
                {
                    System.IO.File.WriteAllText(temp_path + NFC_list_file, writestr + "\r\n");
                }
                else
                {
                    System.IO.File.AppendAllText(temp_path + NFC_list_file, writestr + "\r\n");
                }
            }
        }
        /// <summary>
        /// Adds a row only when the dialog returned OK and full_name is non-empty. The icon
        /// lookup's result is disposed, anything it throws is ignored, and the row is added either
        /// way.
        /// </summary>
        private void Afteradd(AddItem addform)
        {
            if (addform.DialogResult != DialogResult.OK)
                return;
            if (addform.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                if (addform.full_name == null)
                    return;
                if (addform.full_name.Length > 0)
                {
                    try
                    {
                        Icon.ExtractAssociatedIcon(addform.full_name)?.Dispose();
                    }
                    catch
                    {

                    }
                    ListViewItem item = new ListViewItem(addform.friend_name);
                    item.SubItems.Add(addform.full_name);
                    this.AlistView.Items.Add(item);
                }

            }
        }

        /// <summary>
        /// This form is hidden while the modal dialog is open and shown again before the result is
        /// applied; afterwards the rows are re-striped and the file is saved.
        /// </summary>
        private void Add_Btn_Click(object sender, EventArgs e)
        {
            
            this.Hide();
            AddItem addform = new AddItem();
            additemexternals.CenterForm(addform); 
            addform.StartPosition = FormStartPosition.Manual;
            // Centres the dialog on the cursor: a 300x200 dialog with the cursor at (800,500) is
            // placed at (650,400).
            addform.Location = new Point(Cursor.Position.X - addform.Size.Width / 2, Cursor.Position.Y - addform.Size.Height / 2);
            addform.ShowDialog();
            this.Show();
            Afteradd(addform);
            changeColor();
            Write_all_intofile();
        }

        /// <summary>
        /// OwnerDraw is on, so the header must be painted here: a gold fill first, then the default
        /// text on top.
        /// </summary>
        private void MAlistView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.Gold, e.Bounds);
            e.DrawText();
        }

        /// <summary>
        /// Rows still use default drawing, so their BackColor from changeColor shows.
        /// </summary>
        private void MAlistView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }
        private bool checK_same(string addstring)
        {
            for (var i = 0; i < AlistView.Items.Count; i++)
            {
            }
            return true;
        }
     
        /// <summary>
        /// Expects at least one selected row and works on the first one. The dialog is pre-filled
        /// through SetData, and on OK both columns are overwritten and the file is saved; colours
        /// are left alone because the row count does not change.
        /// </summary>
        private void Edit_item(object sender, EventArgs e)
        {
            var addform = new AddItem();
            addform.friend_name = AlistView.SelectedItems[0].SubItems[0].Text;
            addform.full_name = AlistView.SelectedItems[0].SubItems[1].Text;
            addform.SetData();
            additemexternals.CenterForm(addform);
  
            addform.StartPosition = FormStartPosition.Manual;
            addform.Location = new Point(Cursor.Position.X - addform.Size.Width / 2, Cursor.Position.Y - addform.Size.Height / 2);
            addform.ShowDialog();
            if (addform.DialogResult != DialogResult.OK)
                return;
            AlistView.SelectedItems[0].SubItems[0].Text = addform.friend_name;
            AlistView.SelectedItems[0].SubItems[1].Text = addform.full_name;
            if (addform.full_name == null)
                return;
            if (addform.full_name.Length > 0)
            {
                try
                {
                    Icon.ExtractAssociatedIcon(addform.full_name)?.Dispose();
                }
                catch
                {

                }

            }
            Write_all_intofile();
        }

        /// <summary>
        /// A new menu is built on every right click, wired to the same handlers as the Delete and
        /// Write buttons, so it always acts on the current selection.
        /// </summary>
        private void MAlistView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                var contextMenuStrip = new ContextMenuStrip();
                var Edit = new ToolStripMenuItem("Edit");
                var Del = new ToolStripMenuItem("Delete");
                var nfc = new ToolStripMenuItem("Write to NFC Tag");
                Del.Click += new System.EventHandler(this.Del_Btn_Click);
                Edit.Click += new System.EventHandler(this.Edit_item);
                nfc.Click += new System.EventHandler(this.BTN_WriteNFC_Click);
                contextMenuStrip.Items.AddRange(new ToolStripMenuItem[] { Edit, Del, nfc });
                contextMenuStrip.Show(Cursor.Position);

            }



        }
        /// <summary>
        /// Stripes rows by position: the post-increment gives row 0 PaleGoldenrod, row 1 Thistle,
        /// row 2 PaleGoldenrod again. It must run after every add or remove so the stripes follow
        /// the new order.
        /// </summary>
        private void changeColor()
        {
            int item_count = 0;
            foreach (ListViewItem s1 in this.AlistView.Items)
            {
                if (item_count++ % 2 == 1)
                    s1.BackColor = System.Drawing.Color.Thistle;
                else
                    s1.BackColor = System.Drawing.Color.PaleGoldenrod;
            }
        }
        /// <summary>
        /// The confirmation names only the first selected row, but Yes removes every selected row.
        /// The file is rewritten even when nothing was removed.
        /// </summary>
        private void Del_Btn_Click(object sender, EventArgs e)
        {
            if (AlistView.SelectedItems.Count > 0)
            {
                DialogResult result = MessageBox.Show("Delete :   " + AlistView.SelectedItems[0].Text, "confirm", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    foreach (ListViewItem s1 in AlistView.SelectedItems)
                    {
                        AlistView.Items.Remove(s1);
                    }
                }
            }
           
            changeColor();
            Write_all_intofile();
        }

        /// <summary>
        /// Gets the default proximity device, then builds one NDEF record for the first selected
        /// row and publishes it as a tag write.
        /// </summary>
        private void BTN_WriteNFC_Click(object sender, EventArgs e)
        {
            try
            {
                _proximityDevice = ProximityDevice.GetDefault();
            }
            catch
            {
                MessageBox.Show("NFC not support");
                return;
            }
            if (_proximityDevice == null)
            {
                MessageBox.Show("No NFC device");
                Close();
                return;
            }
            nfc_write_flag = 0;
            if (_proximityDevice != null)
            {
                // Removing the handler before adding it keeps repeated clicks from attaching it
                // more than once.
                _proximityDevice.DeviceDeparted -= _proximityDevice_DeviceDeparted;
                _proximityDevice.DeviceDeparted += _proximityDevice_DeviceDeparted;
            }
            string NFC_App_Name = "text/launch";
            string str_add;
            string NFC_NAF="Profile ";
            NDEFdata NFC_Data = default(NDEFdata);
            NFC_Data.Header = 0xd2;
            if (AlistView.SelectedItems.Count == 0)
            {
                MessageBox.Show("Select NFC item to write.");
                return;
            }
            if (AlistView.SelectedItems[0].SubItems[1].Text.Length != 0)
            {
                var selectedIndices = AlistView.SelectedIndices;
                int result = selectedIndices[0];
                // The payload is the 1-based position of the row, not its name or target:
                // selecting the third row gives "Profile 3".
                str_add=NFC_NAF+String.Format("{0}", result + 1);
                // The lengths come from character counts, which equal the UTF-8 byte counts
                // because both strings are ASCII. For "text/launch" (11) and "Profile 3" (9), the
                // buffer is 3 + 11 + 9 = 23 bytes.
                NFC_Data.type_len = (byte)NFC_App_Name.Length;
                NFC_Data.data_len = (byte)str_add.Length;
                NFC_Data.type_value = Encoding.UTF8.GetBytes(NFC_App_Name);
                NFC_Data.data_value = Encoding.UTF8.GetBytes(str_add);
                using (var dataWriter = new DataWriter())
                {
                    dataWriter.ByteOrder = ByteOrder.BigEndian;
                    // Layout: the header byte, the type length, the payload length, then the type
                    // bytes followed by the payload bytes.
                    byte[] WriteBuffer = new byte[3 + NFC_Data.type_len + NFC_Data.data_len];
                    WriteBuffer[0] = NFC_Data.Header;
                    WriteBuffer[1] = NFC_Data.type_len;
                    WriteBuffer[2] = NFC_Data.data_len;
                    for (int i = 0; i < NFC_Data.type_len; i++)
                    {
                        WriteBuffer[i + 3] = NFC_Data.type_value[i];
                    }
                    for (int i = 0; i < NFC_Data.data_len; i++)
                    {
                        WriteBuffer[i + 3 + NFC_Data.type_len] = NFC_Data.data_value[i];
                    }
                    dataWriter.WriteBytes(WriteBuffer);
                    // State 1 while publishing, so a device departure during this step is not
                    // reported as a success.
                    nfc_write_flag = 1;
                    if (_proximityDevice != null)
                    {
                        _proximityDevice.StopPublishingMessage(NFC_writeID);
                        // Any earlier publication is stopped first. DetachBuffer hands the written
                        // bytes to the "NDEF:WriteTag" publication, which writes them to the next
                        // tag brought in range.
                        NFC_writeID = _proximityDevice.PublishBinaryMessage("NDEF:WriteTag", dataWriter.DetachBuffer());
                    }
                    AutoClosingMessageBox.Show("Connect Tag to write", "notices",2000);
                    // Set only after the prompt call returns; from here on, the next departure
                    // counts as a completed write.
                    nfc_write_flag = 2;
                }
            }
            else
            {
                MessageBox.Show("Select NFC item to write.");
            }

        }
        /// <summary>
        /// The one-byte length fields limit the type and the payload to 255 bytes each.
        /// </summary>
        struct NDEFdata
        {
            public byte Header;
            public byte type_len;
            public byte data_len;
            public byte[] type_value;
            public byte[] data_value;
        }
        private void BTN_EraseNFC_Click(object sender, EventArgs e)
        {
            
        }

        private void SingalAdd_FormClosed(object sender, FormClosedEventArgs e)
        {
           
        }
        /// <summary>
        /// Same rewrite as the parameterless Write_all_intofile, but with an event-handler
        /// signature.
        /// </summary>
        private void Write_all_intofile(object sender, EventArgs e)
        {
            if (!Directory.Exists(temp_path))//判断是否存在      
            {
                Directory.CreateDirectory(temp_path);//创建目录      
            }
            if (System.IO.File.Exists(temp_path + NFC_list_file))
            {
                System.IO.File.Delete(temp_path + NFC_list_file);
            }
            for (int i = 0; i < AlistView.Items.Count; i++)
            {
                string writestr = AlistView.Items[i].SubItems[0].Text + "," + AlistView.Items[i].SubItems[1].Text;
                if (!System.IO.File.Exists(temp_path + NFC_list_file))
                {
                    System.IO.File.WriteAllText(temp_path + NFC_list_file, writestr + "\r\n");
                }
                else
                {
                    System.IO.File.AppendAllText(temp_path + NFC_list_file, writestr + "\r\n");
                }
            }
        }
        /// <summary>
        /// In state 1 a departure is ignored. In state 2 it is taken as the tag having been
        /// written: the state resets to 0, success is shown, and publishing stops so no later tag
        /// is written.
        /// </summary>
        private void _proximityDevice_DeviceDeparted(Windows.Networking.Proximity.ProximityDevice sender)
        {
            if (nfc_write_flag == 1)
                return;
            else if (nfc_write_flag == 2)
            {
                nfc_write_flag = 0;
                AutoClosingMessageBox.Show("NFC write success", "notices",2000);
                if(_proximityDevice!=null)
                _proximityDevice.StopPublishingMessage(NFC_writeID);
            }
        }

        /// <summary>
        /// Only file drops get the Copy effect, so DragDrop runs only for dropped files.
        /// </summary>
        private void AlistView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Each dropped file opens its own dialog, pre-filled with its path. The list is saved
        /// after each one, so rows accepted before a cancelled dialog are kept.
        /// </summary>
        private void AlistView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string item in files)
                {
                    var addform = new AddItem();
                    addform.full_name = item;
                    addform.SetData();
                    additemexternals.CenterForm(addform); 
                    addform.StartPosition = FormStartPosition.Manual;
                    addform.Location = new Point(Cursor.Position.X - addform.Size.Width / 2, Cursor.Position.Y - addform.Size.Height / 2);
                    addform.ShowDialog();
                    Afteradd(addform);
                    changeColor();
                    Write_all_intofile();
                }
            }
        }

        /// <summary>
        /// A left double-click has already selected the row under the cursor, so Edit_item has a
        /// selection to work on.
        /// </summary>
        private void AlistView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Edit_item(sender, e);
            }
        }

        /// <summary>
        /// The Delete key takes the same confirm, remove and save path as the delete button.
        /// </summary>
        private void AlistView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                Del_Btn_Click (sender,e);
            }
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Turns on OwnerDraw and AllowDrop for the list view, which is why the draw and drag
        /// handlers are wired here. The Tile view set here is replaced by Details in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingalAdd));
            this.AlistView = new System.Windows.Forms.ListView();
            this.ProfilecomboBox = new System.Windows.Forms.ComboBox();
            this.MAcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.BTN_EraseNFC = new System.Windows.Forms.Button();
            this.BTN_WriteNFC = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.Del_Btn = new System.Windows.Forms.Button();
            this.Add_Btn = new System.Windows.Forms.Button();
            this.MAcontextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // AlistView
            // 
            this.AlistView.AllowDrop = true;
            this.AlistView.BackColor = System.Drawing.SystemColors.Info;
            this.AlistView.FullRowSelect = true;
            this.AlistView.GridLines = true;
            this.AlistView.Location = new System.Drawing.Point(161, 53);
            this.AlistView.Name = "AlistView";
            this.AlistView.OwnerDraw = true;
            this.AlistView.Size = new System.Drawing.Size(273, 163);
            this.AlistView.TabIndex = 13;
            this.AlistView.UseCompatibleStateImageBehavior = false;
            this.AlistView.View = System.Windows.Forms.View.Tile;
            this.AlistView.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.MAlistView_DrawColumnHeader);
            this.AlistView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.MAlistView_DrawItem);
            this.AlistView.DragDrop += new System.Windows.Forms.DragEventHandler(this.AlistView_DragDrop);
            this.AlistView.DragEnter += new System.Windows.Forms.DragEventHandler(this.AlistView_DragEnter);
            this.AlistView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AlistView_KeyUp);
            this.AlistView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MAlistView_MouseClick);
            this.AlistView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.AlistView_MouseDoubleClick);
            // 
            // ProfilecomboBox
            // 
            this.ProfilecomboBox.FormattingEnabled = true;
            this.ProfilecomboBox.Location = new System.Drawing.Point(161, 14);
            this.ProfilecomboBox.Name = "ProfilecomboBox";
            this.ProfilecomboBox.Size = new System.Drawing.Size(273, 21);
            this.ProfilecomboBox.TabIndex = 11;
            this.ProfilecomboBox.Visible = false;
            // 
            // MAcontextMenuStrip
            // 
            this.MAcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Edit,
            this.Delete});
            this.MAcontextMenuStrip.Name = "MAcontextMenuStrip";
            this.MAcontextMenuStrip.Size = new System.Drawing.Size(108, 48);
            // 
            // Edit
            // 
            this.Edit.Name = "Edit";
            this.Edit.Size = new System.Drawing.Size(107, 22);
            this.Edit.Text = "Edit";
            // 
            // Delete
            // 
            this.Delete.Name = "Delete";
            this.Delete.Size = new System.Drawing.Size(107, 22);
            this.Delete.Text = "Delete";
            // 
            // BTN_EraseNFC
            // 
            this.BTN_EraseNFC.BackgroundImage = global::NFCALA.Properties.Resources.NFCerase;
            this.BTN_EraseNFC.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BTN_EraseNFC.FlatAppearance.BorderSize = 0;
            this.BTN_EraseNFC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_EraseNFC.Location = new System.Drawing.Point(565, 28);
            this.BTN_EraseNFC.Name = "BTN_EraseNFC";
            this.BTN_EraseNFC.Size = new System.Drawing.Size(82, 82);
            this.BTN_EraseNFC.TabIndex = 16;
            this.BTN_EraseNFC.UseVisualStyleBackColor = true;
            this.BTN_EraseNFC.Visible = false;
            this.BTN_EraseNFC.Click += new System.EventHandler(this.BTN_EraseNFC_Click);
            // 
            // BTN_WriteNFC
            // 
            this.BTN_WriteNFC.BackgroundImage = global::NFCALA.Properties.Resources.NFCWrite1;
            this.BTN_WriteNFC.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BTN_WriteNFC.FlatAppearance.BorderSize = 0;
            this.BTN_WriteNFC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_WriteNFC.Location = new System.Drawing.Point(477, 28);
            this.BTN_WriteNFC.Name = "BTN_WriteNFC";
            this.BTN_WriteNFC.Size = new System.Drawing.Size(82, 82);
            this.BTN_WriteNFC.TabIndex = 15;
            this.BTN_WriteNFC.UseVisualStyleBackColor = true;
            this.BTN_WriteNFC.Click += new System.EventHandler(this.BTN_WriteNFC_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(12, 66);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(143, 150);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // Del_Btn
            // 
            this.Del_Btn.BackgroundImage = global::NFCALA.Properties.Resources.MultiDel;
            this.Del_Btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Del_Btn.FlatAppearance.BorderSize = 0;
            this.Del_Btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Del_Btn.Location = new System.Drawing.Point(558, 127);
            this.Del_Btn.Name = "Del_Btn";
            this.Del_Btn.Size = new System.Drawing.Size(108, 89);
            this.Del_Btn.TabIndex = 10;
            this.Del_Btn.UseVisualStyleBackColor = true;
            this.Del_Btn.Click += new System.EventHandler(this.Del_Btn_Click);
            // 
            // Add_Btn
            // 
            this.Add_Btn.BackgroundImage = global::NFCALA.Properties.Resources.MultiAdd;
            this.Add_Btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Add_Btn.FlatAppearance.BorderSize = 0;
            this.Add_Btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Add_Btn.Location = new System.Drawing.Point(451, 127);
            this.Add_Btn.Name = "Add_Btn";
            this.Add_Btn.Size = new System.Drawing.Size(108, 89);
            this.Add_Btn.TabIndex = 9;
            this.Add_Btn.UseVisualStyleBackColor = true;
            this.Add_Btn.Click += new System.EventHandler(this.Add_Btn_Click);
            // 
            // SingalAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.RosyBrown;
            this.ClientSize = new System.Drawing.Size(664, 246);
            this.Controls.Add(this.BTN_EraseNFC);
            this.Controls.Add(this.BTN_WriteNFC);
            this.Controls.Add(this.AlistView);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ProfilecomboBox);
            this.Controls.Add(this.Del_Btn);
            this.Controls.Add(this.Add_Btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SingalAdd";
            this.Text = "SingalAdd";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SingalAdd_FormClosed);
            this.MAcontextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Same layout as NDEFdata, but the single payload length byte is replaced by four separate
    /// length bytes.
    /// </summary>
    internal struct NDEFLdata
    {
        public byte Header;
        public byte type_len;
        public byte data_len3;
        public byte data_len2;
        public byte data_len1;
        public byte data_len0;
        public byte[] type_value;
        public byte[] data_value;
    }

    /// <summary>
    /// Same fields as the struct nested in SingalAdd; inside that class, the name NDEFdata resolves
    /// to the nested struct.
    /// </summary>
    internal struct NDEFdata
    {
        public byte Header;
        public byte type_len;
        public byte data_len;
        public byte[] type_value;
        public byte[] data_value;
    }
}
