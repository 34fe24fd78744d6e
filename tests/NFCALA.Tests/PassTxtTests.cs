/*
 * Drives the password page through the NFC reader, which treats the file named by NFC_TAG as its
 * tag. Each test clears the tag file, may point NFC_TAG at it, sets the page's paltformsupport
 * flag by reflection, and waits for the password prompt. Typing raises KeyUp by hand, and modal
 * boxes are answered by timers started before the click. Moving the tag file away and back acts as
 * lifting a tag and laying it on again.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace NFCALA.Tests
{
    public class PassTxtTests : IDisposable
    {
        static readonly string TagFile = Path.Combine(Path.GetTempPath(), "nfcala-test-tag");
        readonly PassTxt form = new PassTxt();

        public PassTxtTests()
        {
            // Deleting both the tag file and its moved-away name means no tag lies on the reader
            // when a test starts, whatever an earlier test left.
            File.Delete(TagFile);
            File.Delete(TagFile + ".off");
        }

        public void Dispose()
        {
            // The exit button ends the page and its subscriptions on the one reader.
            if (form.Visible)
                Control<Button>("Ext_btn").PerformClick();
            form.Dispose();
            Environment.SetEnvironmentVariable("NFC_TAG", null);
        }

        T Control<T>(string name) where T : Control
        {
            return Ui.Find<T>(form, name);
        }

        void Start(bool windows8Host)
        {
            // Stands in for a Windows 8 host, the one thing set from outside (see NOTES).
            typeof(PassTxt).GetField("paltformsupport", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, windows8Host);
            form.Show();
            Ui.WaitFor(() => Control<TextBox>("Data_textBox").Text == "Please type in Tag's password");
        }

        void TypePassword(string password)
        {
            var box = Control<TextBox>("Pass_textBox");
            box.Text = password;
            // Setting Text does not raise KeyUp, so the key-up handler is run by hand; which key
            // is passed does not matter.
            Ui.Raise(box, "OnKeyUp", new KeyEventArgs(Keys.A));
        }

        void ClickWriteAnswering(string text)
        {
            // The answer timer has to start before the click, because the box is modal and
            // PerformClick returns only after it closes.
            Ui.AnswerMessage(text);
            Control<Button>("NFCWrite_Btn").PerformClick();
        }

        static void CloseWhenShown(string caption)
        {
            Ui.WaitFor(() => Ui.Window(caption) != null && Ui.Window(caption).Visible);
            Ui.Close(Ui.Window(caption));
        }

        void TapTagAgain(Action<string> whileOff = null)
        {
            File.Move(TagFile, TagFile + ".off");
            // Waiting for the size label to empty proves the reader saw the tag leave; without it
            // both moves could fall between two 200 ms polls, and no new arrival would be seen.
            Ui.WaitFor(() => Control<Label>("label_TagLength").Text == "");
            whileOff?.Invoke(TagFile + ".off");
            File.Move(TagFile + ".off", TagFile);
        }

        [Fact]
        public void DataBoxOpensOnlyForAPasswordOfThreeCharacters()
        {
            Environment.SetEnvironmentVariable("NFC_TAG", TagFile);
            Start(true);
            var data = Control<TextBox>("Data_textBox");

            TypePassword("ab");
            Assert.False(data.Enabled);
            Assert.False(Control<Button>("NFCWrite_Btn").Enabled);

            TypePassword("abc");
            Assert.True(data.Enabled);
            Assert.True(Control<Button>("NFCWrite_Btn").Enabled);
            Assert.Equal("", data.Text);
            Assert.False(Control<Label>("label_noNFC").Visible);
        }

        [Fact]
        public void WriteChecksPasswordMessageAndReader()
        {
            // With no reader, the input checks come first: a 5-character password is refused and a
            // 6-character one passes, and a 9-character message is refused and a 19-character one
            // passes; only then does the no-reader label show.
            Start(false);
            TypePassword("abcde");
            Control<TextBox>("Data_textBox").Text = "long enough message";
            ClickWriteAnswering("Password too short.");

            TypePassword("abcdef");
            Control<TextBox>("Data_textBox").Text = "too short";
            ClickWriteAnswering("Please assign enough Message for writing.");
            Assert.False(Control<Label>("label_noNFC").Visible);

            Control<TextBox>("Data_textBox").Text = "long enough message";
            Control<Button>("NFCWrite_Btn").PerformClick();
            Assert.True(Control<Label>("label_noNFC").Visible);
        }

        [Fact]
        public void WrittenTextReadsBackOnlyWithItsPassword()
        {
            Environment.SetEnvironmentVariable("NFC_TAG", TagFile);
            Start(true);
            TypePassword("tag-password");
            Control<TextBox>("Data_textBox").Text = "my bank pin is 4321";

            Control<Button>("NFCWrite_Btn").PerformClick();
            CloseWhenShown("Write Tag process 1");
            File.WriteAllBytes(TagFile, new byte[0]);
            CloseWhenShown("Write Tag Fail");
            Ui.WaitFor(() => Ui.Window("Success", "Write success .") != null);
            var tag = File.ReadAllBytes(TagFile);
            // 0xC2 marks one NDEF record with message begin, message end and a MIME type, with a
            // 4-byte payload length; 13 is the type length. With 6 header bytes and 13 type bytes,
            // a 60-byte file holds a 41-byte payload.
            Assert.Equal(new byte[] { 0xC2, 13, 0, 0, 0, (byte)(tag.Length - 19) }, tag.Take(6));
            Assert.Equal("text/Password", Encoding.ASCII.GetString(tag, 6, 13));
            Ui.WaitFor(() => Ui.Window("Success") == null);

            Control<TextBox>("Data_textBox").Text = "";
            TapTagAgain();
            Ui.WaitFor(() => Control<TextBox>("Data_textBox").Text == "my bank pin is 4321");
            Assert.Equal("  Tag size: 888\r\nUsed size: " + tag.Length, Control<Label>("label_TagLength").Text);

            Control<TextBox>("Pass_textBox").Text = "not-the-tag-password";
            TapTagAgain();
            Ui.WaitFor(() => Control<TextBox>("Data_textBox").Text == "Password is not correct");

            Control<TextBox>("Pass_textBox").Text = "tag-password";
            // Index 23 is the fifth payload byte, after the 19 header and type bytes; changing it
            // while the password is right gives the data message, not the password one.
            TapTagAgain(off => { tag[6 + 13 + 4]++; File.WriteAllBytes(off, tag); });
            Ui.WaitFor(() => Control<TextBox>("Data_textBox").Text == "Data is not correct");
        }

        [Fact]
        public void ExitButtonEndsThePageAndTheCloseBoxOnlyHidesIt()
        {
            Ui.Answer(form.Text, f =>
            {
                Ui.Raise(Control<Button>("Ext_btn"), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));
                Assert.Equal("Exit", Control<Label>("label_Status").Text);
                f.Close();
            });
            form.ShowDialog();
            // The close box leaves main_exit_type at 153 and the form undisposed, since a form
            // shown with ShowDialog is only hidden on Close.
            Assert.Equal(153, form.main_exit_type);
            Assert.False(form.IsDisposed);

            form.main_exit_type = 0;
            Ui.Answer(form.Text, f => Control<Button>("Ext_btn").PerformClick());
            form.ShowDialog();
            Assert.Equal(0, form.main_exit_type);
            Assert.False(form.Visible);
        }
    }
}
