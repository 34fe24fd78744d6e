/*
 * A modal dialog for one name and one path: the caller sets friend_name and full_name, calls
 * SetData to copy them into the boxes, then shows it. OK copies the boxes back into the fields and
 * closes with DialogResult.OK. Cancel or Escape closes with Cancel and leaves the fields as they
 * were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NFCALA
{
    /// <summary>
    /// The dialog that adds or edits one profile: its name and its execution file name.
    /// </summary>
    public class AddItem : Form
    {
        public string friend_name;
        public string full_name;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_Name;
        private System.Windows.Forms.Label label_FullName;
        private System.Windows.Forms.TextBox Name_textBox;
        private System.Windows.Forms.TextBox FullName_textBox;
        private System.Windows.Forms.Button OK_Btn;
        private System.Windows.Forms.Button Cancel_Btn;

        public AddItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The constructor leaves both boxes empty, so an edit shows the old values only if this
        /// runs after the fields are set and before the dialog is shown.
        /// </summary>
        public void SetData()
        {
            Name_textBox.Text = friend_name;
            FullName_textBox.Text = full_name;
        }

        private void OK_Btn_Click(object sender, EventArgs e)
        {
            friend_name = Name_textBox.Text;
            full_name = FullName_textBox.Text;
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label_Name = new System.Windows.Forms.Label();
            this.label_FullName = new System.Windows.Forms.Label();
            this.Name_textBox = new System.Windows.Forms.TextBox();
            this.FullName_textBox = new System.Windows.Forms.TextBox();
            this.OK_Btn = new System.Windows.Forms.Button();
            this.Cancel_Btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Name
            // 
            this.label_Name.AutoSize = true;
            this.label_Name.Location = new System.Drawing.Point(12, 15);
            this.label_Name.Name = "label_Name";
            this.label_Name.TabIndex = 4;
            this.label_Name.Text = "Name";
            // 
            // label_FullName
            // 
            this.label_FullName.AutoSize = true;
            this.label_FullName.Location = new System.Drawing.Point(12, 45);
            this.label_FullName.Name = "label_FullName";
            this.label_FullName.TabIndex = 5;
            this.label_FullName.Text = "Execution file name";
            // 
            // Name_textBox
            // 
            this.Name_textBox.Location = new System.Drawing.Point(125, 12);
            this.Name_textBox.Name = "Name_textBox";
            this.Name_textBox.Size = new System.Drawing.Size(250, 20);
            this.Name_textBox.TabIndex = 0;
            // 
            // FullName_textBox
            // 
            this.FullName_textBox.Location = new System.Drawing.Point(125, 42);
            this.FullName_textBox.Name = "FullName_textBox";
            this.FullName_textBox.Size = new System.Drawing.Size(250, 20);
            this.FullName_textBox.TabIndex = 1;
            // 
            // OK_Btn
            // 
            this.OK_Btn.Location = new System.Drawing.Point(219, 75);
            this.OK_Btn.Name = "OK_Btn";
            this.OK_Btn.Size = new System.Drawing.Size(75, 23);
            this.OK_Btn.TabIndex = 2;
            this.OK_Btn.Text = "OK";
            this.OK_Btn.UseVisualStyleBackColor = true;
            this.OK_Btn.Click += new System.EventHandler(this.OK_Btn_Click);
            // 
            // Cancel_Btn
            // 
            this.Cancel_Btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Btn.Location = new System.Drawing.Point(300, 75);
            this.Cancel_Btn.Name = "Cancel_Btn";
            this.Cancel_Btn.Size = new System.Drawing.Size(75, 23);
            this.Cancel_Btn.TabIndex = 3;
            this.Cancel_Btn.Text = "Cancel";
            this.Cancel_Btn.UseVisualStyleBackColor = true;
            // 
            // AddItem
            // 
            this.AcceptButton = this.OK_Btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_Btn;
            this.ClientSize = new System.Drawing.Size(390, 110);
            this.Controls.Add(this.label_Name);
            this.Controls.Add(this.label_FullName);
            this.Controls.Add(this.Name_textBox);
            this.Controls.Add(this.FullName_textBox);
            this.Controls.Add(this.OK_Btn);
            this.Controls.Add(this.Cancel_Btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddItem";
            this.Text = "AddItem";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
