/*
 * Drives the profile list form. Each test first deletes the list file in the user's Personal
 * folder and the tag file, so every form starts as on a first run. Tests work the form through
 * clicks, raised mouse and drag events, and timer-driven answers to the AddItem, confirm and
 * message dialogs it opens. Rows are compared as name,path strings, the same form the list file
 * uses, so the list and the file are checked against each other.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NFCALA.Tests
{
    public class SingalAddTests : IDisposable
    {
        static readonly string ListFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "nfc1list.txt");
        static readonly string TagFile = Path.Combine(Path.GetTempPath(), "nfcala-test-tag");
        SingalAdd form;

        public SingalAddTests()
        {
            File.Delete(ListFile);
            File.Delete(TagFile);
        }

        public void Dispose()
        {
            form.Dispose();
            Environment.SetEnvironmentVariable("NFC_TAG", null);
        }

        ListView Start()
        {
            form = new SingalAdd();
            form.Show();
            return Ui.Find<ListView>(form, "AlistView");
        }

        static string[] Rows(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "," + i.SubItems[1].Text).ToArray();
        }

        static void FillAddItem(Form addItem, string name, string path, string button)
        {
            Ui.Find<TextBox>(addItem, "Name_textBox").Text = name;
            Ui.Find<TextBox>(addItem, "FullName_textBox").Text = path;
            Ui.Find<Button>(addItem, button).PerformClick();
        }

        [Fact]
        public void FirstStartShowsAndSavesTheDefaultRows()
        {
            var list = Start();

            var defaults = new[] { "lock,lock", "Weather,Weather", "Map,Maps", "E-Mail,Mail", "Sport news,sports", "Finance news,finance", "Internet phone,skype" };
            Assert.Equal(defaults, Rows(list));
            Assert.Equal(defaults, File.ReadAllLines(ListFile));
            // Row 0 is PaleGoldenrod and row 1 Thistle; the added row at index 7 is Thistle too.
            Assert.Equal(System.Drawing.Color.PaleGoldenrod, list.Items[0].BackColor);
            Assert.Equal(System.Drawing.Color.Thistle, list.Items[1].BackColor);
        }

        [Fact]
        public void LaterStartReadsTheFileSplitAtTheFirstComma()
        {
            // The line without a comma is dropped, and only the first comma splits, so Docs keeps
            // the path C:\a,b.exe.
            File.WriteAllText(ListFile, "Notes,notepad\r\nno comma here\r\nDocs,C:\\a,b.exe\r\n");

            Assert.Equal(new[] { "Notes,notepad", "Docs,C:\\a,b.exe" }, Rows(Start()));
        }

        [Fact]
        public void AddSavesARowOnlyForOkWithAPath()
        {
            var list = Start();
            var add = Ui.Find<Button>(form, "Add_Btn");

            Ui.Answer("AddItem", f => FillAddItem(f, "Editor", "/usr/bin/editor", "OK_Btn"));
            add.PerformClick();
            Ui.Answer("AddItem", f => FillAddItem(f, "Ignored", "/usr/bin/ignored", "Cancel_Btn"));
            add.PerformClick();
            Ui.Answer("AddItem", f => FillAddItem(f, "No path", "", "OK_Btn"));
            add.PerformClick();

            // Only the OK with a path adds a row: 7 defaults plus Editor gives 8, while Cancel and
            // an empty path add nothing.
            Assert.Equal(8, list.Items.Count);
            Assert.Equal("Editor,/usr/bin/editor", Rows(list).Last());
            Assert.Equal(Rows(list), File.ReadAllLines(ListFile));
            Assert.Equal(System.Drawing.Color.Thistle, list.Items[7].BackColor);
        }

        [Fact]
        public void EditChangesTheRowAndTheFile()
        {
            var list = Start();
            list.Items[2].Selected = true;

            Ui.Answer("AddItem", f =>
            {
                Assert.Equal("Maps", Ui.Find<TextBox>(f, "FullName_textBox").Text);
                FillAddItem(f, "Atlas", "atlas", "OK_Btn");
            });
            // Double-clicking the selected row opens AddItem already holding that row's path, Maps
            // for row 2.
            Ui.Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));

            Assert.Equal("Atlas,atlas", Rows(list)[2]);
            Assert.Equal("Atlas,atlas", File.ReadAllLines(ListFile)[2]);
        }

        [Fact]
        public void DeleteRemovesEverySelectedRowOnlyOnYes()
        {
            var list = Start();
            list.Items[1].Selected = true;
            list.Items[3].Selected = true;
            var delete = Ui.Find<Button>(form, "Del_Btn");

            Ui.Answer("confirm", f =>
            {
                // With rows 1 and 3 selected, the confirm box names only the first, Weather, yet
                // Yes removes both Weather and E-Mail; No removes nothing.
                Assert.Equal("Delete :   Weather", Ui.TextOf(f));
                f.DialogResult = DialogResult.No;
            });
            delete.PerformClick();
            Assert.Equal(7, list.Items.Count);

            Ui.Answer("confirm", f => f.DialogResult = DialogResult.Yes);
            delete.PerformClick();
            Assert.Equal(new[] { "lock,lock", "Map,Maps", "Sport news,sports", "Finance news,finance", "Internet phone,skype" }, Rows(list));
            Assert.Equal(Rows(list), File.ReadAllLines(ListFile));
        }

        [Fact]
        public void DroppedFileOpensAddItemWithItsPath()
        {
            var list = Start();
            var data = new DataObject(DataFormats.FileDrop, new[] { "/opt/tools/run.sh" });

            Ui.Answer("AddItem", f => FillAddItem(f, "Run", Ui.Find<TextBox>(f, "FullName_textBox").Text, "OK_Btn"));
            // The dropped file's path arrives in AddItem's path box, and the answer keeps it while
            // it sets the name.
            Ui.Raise(list, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

            Assert.Equal("Run,/opt/tools/run.sh", Rows(list).Last());
            Assert.Equal("Run,/opt/tools/run.sh", File.ReadAllLines(ListFile).Last());
        }

        [Fact]
        public void WriteButtonWritesTheSelectedProfileToTheTag()
        {
            Environment.SetEnvironmentVariable("NFC_TAG", TagFile);
            var list = Start();
            list.Items[0].Selected = true;
            Ui.Find<Button>(form, "BTN_WriteNFC").PerformClick();
            list.Items[0].Selected = false;
            list.Items[2].Selected = true;

            Ui.Find<Button>(form, "BTN_WriteNFC").PerformClick();
            File.WriteAllBytes(TagFile, new byte[0]);
            Ui.WaitFor(() => File.ReadAllBytes(TagFile).Length > 0);
            // 0xD2 marks one record with message begin, message end, a short one-byte payload
            // length and a MIME type; 11 is the length of text/launch, and 9 the length of the
            // payload Profile 3 written for row index 2.
            var expected = new byte[] { 0xD2, 11, 9 }.Concat(System.Text.Encoding.ASCII.GetBytes("text/launchProfile 3"));
            Assert.Equal(expected, File.ReadAllBytes(TagFile));

            File.Delete(TagFile);
            // The test waits for the success notice only after the tag is taken away, then waits
            // until the notice closes by itself.
            Ui.WaitFor(() => Ui.Window("notices", "NFC write success") != null);
            Ui.WaitFor(() => Ui.Window("notices") == null);

            // The first click's record was replaced, so a later tag is not written.
            File.WriteAllBytes(TagFile, new byte[0]);
            // One second spans about five 200 ms polls of the reader, so any write would have
            // happened by now.
            System.Threading.Thread.Sleep(1000);
            Assert.Empty(File.ReadAllBytes(TagFile));
        }

        [Fact]
        public void WriteNeedsAReaderAndASelectedRow()
        {
            Environment.SetEnvironmentVariable("NFC_TAG", TagFile);
            Start();
            Ui.AnswerMessage("Select NFC item to write.");
            Ui.Find<Button>(form, "BTN_WriteNFC").PerformClick();
            // With no row selected, the form only shows the message and stays open.
            Assert.True(form.Visible);

            // GetDefault reads NFC_TAG on every call, so clearing it means no reader even though
            // one was made before; the form then shows No NFC device and is no longer visible.
            Environment.SetEnvironmentVariable("NFC_TAG", null);
            Ui.AnswerMessage("No NFC device");
            Ui.Find<Button>(form, "BTN_WriteNFC").PerformClick();
            Assert.False(form.Visible);
        }
    }
}
