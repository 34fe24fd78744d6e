/*
 * Stores a text message on an NFC tag under a password and reads it back, in a Windows Forms
 * window. Writing encodes the data box text with Encode_data, wraps it in one NDEF MIME record of
 * type "text/Password" and publishes it through the Windows proximity API. Reading subscribes to
 * NDEF messages, unpacks each record's payload and decodes it with Decode_data using the password
 * currently typed. The nfc_write_flag field is the state shared by the write button and the NFC
 * callbacks, which run off the UI thread and reach controls through Invoke helpers. The NFC device
 * is only acquired after a password longer than two characters is typed, and progress message
 * boxes are closed by finding their windows by caption.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Windows.Storage.Streams;
using Windows.Networking.Proximity;
using Windows.UI.Xaml.Media.Imaging;
using System.Runtime.InteropServices.WindowsRuntime;

namespace NFCALA
{
    /// <summary>
    /// Password-protected NFC tag window; closing it with the title bar button only hides it, and a
    /// real close happens only after the Exit button sets exit_flag to 1.
    /// </summary>
    public class PassTxt : System.Windows.Forms.Form
    {
        private const int WM_CLOSE = 16; //WM_CLOSE value is taken from http://msdn.microsoft.com/en-us/library/windows/desktop/ms632617(v=vs.85).aspx
        private int write_flag;
        /// <summary>
        /// Write state: 0 idle, so tags are read and decoded; 1 a write is published and waiting
        /// for a tag; 3 the write failed; 99 the write completed. DeviceDeparted treats 2 and any
        /// other value like idle.
        /// </summary>
        private int nfc_write_flag;
        private ProximityDevice _proximityDevice;
        /// <summary>
        /// Id from PublishBinaryMessage for the pending write; zero means none is pending, and
        /// TransferedHandle resets it to zero when its message finishes.
        /// </summary>
        private long NFC_writeID;
        /// <summary>
        /// Public result code, set to 153 in PassTxt_FormClosing when a close is turned into a
        /// hide.
        /// </summary>
        public int main_exit_type;
        /// <summary>
        /// Subscription ids for the NDEF read and the tag-size subscriptions, kept so
        /// PassTxt_FormClosed can stop both.
        /// </summary>
        private long _MessageType;
        private long _MessageWriteTag;
        private int encode_op_counter;
        /// <summary>
        /// True only on Windows NT 6.2.9200 or later; proximity_init does nothing when it is false.
        /// </summary>
        private bool paltformsupport;
        private int exit_flag; //0:hide 1:quit
        /// <summary>
        /// The last complete NDEF record built by NFCWrite_Btn_Click.
        /// </summary>
        private byte[] WriteTagArray;
        /// <summary>
        /// Capacity reported by the WriteableTag subscription and byte count of the last NDEF
        /// message read; both handlers print the pair together in label_TagLength.
        /// </summary>
        private int tag_totalSize;
        private int used_size;
        /// <summary>
        /// Message type subscribed for reading, so MessageReceivedHandler receives the raw NDEF
        /// message bytes.
        /// </summary>
        private string ReadTagstr = "NDEF";

        private System.ComponentModel.IContainer components;
        private TextBox Data_textBox;
        private TextBox Pass_textBox;
        private Label label1;
        private PictureBox pictureBox1;
        private Button Decode_button;
        private Button NFCWrite_Btn;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private Label label_noNFC;
        private Button Ext_btn;
        private Label label_Status;
        private Label Label_TagLen;
        private Label label_TagLength;

        /// <summary>
        /// With a null class name FindWindow matches by window title; paired with SendMessage and
        /// WM_CLOSE to close message boxes by their caption.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.DLL", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32")]
        static extern IntPtr GetForegroundWindow();

        //GetWindowText
        [DllImport("user32.dll")]
        static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder text, int count);

        /// <summary>
        /// Builds the controls, starts in hide-on-close mode, puts the file version in the title
        /// and decides whether the proximity API can be used.
        /// </summary>
        public PassTxt()
        {
            InitializeComponent();
            exit_flag = 0;

            System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
            System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(assem.Location);
            string version = fvi.FileVersion;
            this.Text = ("Contoso_NFC_APP    V" + version + "    Password Store Page");

            // 6.2.9200 is the Windows 8 release build; anything earlier leaves paltformsupport
            // false.
            Version major_win_version = new Version(6, 2, 9200, 0);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT
                && Environment.OSVersion.Version >= major_win_version)
            {
                this.paltformsupport = true;
            }
            else
            {
                this.paltformsupport = false;
            }
        }

        /// <summary>
        /// Each char becomes at least two lowercase hex digits, e.g. "Ab" gives "4162"; a char
        /// above 0xFF gives three or four digits.
        /// </summary>
        public string ConvertStringToHex(string asciiString)
        {
            string hex = "";
            foreach (char c in asciiString)
            {
                hex += String.Format("{0:x2}", (int)c);
            }
            return hex;
        }

        /// <summary>
        /// Turns each pair of hex digits into one char, e.g. "4162" gives "Ab"; with one digit left
        /// Substring throws.
        /// </summary>
        public string ConvertHexToString(string HexValue)
        {
            string StrValue = "";
            while (HexValue.Length > 0)
            {
                StrValue += Convert.ToChar(Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
                HexValue = HexValue.Substring(2, HexValue.Length - 2);
            }
            return StrValue;
        }
        /// <summary>
        /// Parses the two hex digits at every even index, so "0aff" gives {0x0A, 0xFF};
        /// Decode_button_Click rejects odd-length text before this is reached.
        /// </summary>
        public byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                         .Where(x => x % 2 == 0)
                         .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                         .ToArray();
        }


        /// <summary>
        /// Inverse of StringToByteArray, two lowercase hex digits per byte.
        /// </summary>
        public string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }


        //Decode data to add various padding to the data as security measures
        private String Decode_data(byte[] info_data, String pass_data)
        {
            // Reverses Encode_data on raw payload bytes: reads the four clear tick bytes, checks
            // the checksum, rebuilds the key from password plus tick bytes and subtracts the key
            // byte at a running position from each later byte. Returns null after writing an error
            // into the data box when a check fails.
            String readData;
            byte[] passArr;

            byte[] tempData = info_data;

            // Must use the same Encoding.Default as Encode_data, or the password bytes, and so the
            // key, differ.
            byte[] pass_dataArray = Encoding.Default.GetBytes(pass_data);
            int passLength = pass_dataArray.Length;


            int encData_len = tempData.Length;

            byte[] timeTick_buffer = new byte[4];
            // Output buffer is as long as the whole input and zero-filled; decoded message bytes
            // go at its start.
            byte[] tempBuffer = new byte[encData_len];

            Array.Clear(tempBuffer, 0, encData_len);

            int encData_index = 0;
            int tempBuffer_index = 0;
            int passCode_index = 0;
            int ticket_checksum = 0;
            int pass_len;

            // Key layout is the password bytes followed by the four tick bytes, so the key length
            // is passLength + 4 and positions wrap modulo that.
            passArr = new byte[4 + passLength];
            Array.Copy(pass_dataArray, passArr, passLength);

            // The first four bytes are stored unencoded; their sum sets where in the key decoding
            // starts.
            for (int index = 0; index < 4; index++)
            {
                timeTick_buffer[index] = tempData[encData_index];
                ticket_checksum += tempData[encData_index];

                encData_index++;
            }

            Array.Copy(timeTick_buffer, 0, passArr, passLength, 4);


            // Example: tick bytes 0x10, 0x20, 0x30, 0x40 sum to 160, so the key starts at position
            // 160 and the stored checksum byte must be 96, because 160 + 96 wraps to 0.
            ticket_checksum = (byte)ticket_checksum;
            passCode_index = ticket_checksum;

            if ((byte)(ticket_checksum + tempData[encData_index++]) != 0)
            {
                append_Data_textBox("Data is not correct");

                return null;
            }

            passCode_index = (byte)passCode_index;

            // Removing the key byte must give the typed password's byte length; any other value is
            // reported as a wrong password.
            if ((byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]) != passLength)
            {
                append_Data_textBox("Password is not correct");

                return null;
            }

            // Number of random padding bytes that follow.
            pass_len = (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]);

            // Padding is skipped without decoding; running past the end of the input means the
            // data is malformed.
            encData_index = pass_len + encData_index;

            if (encData_index > encData_len)
            {
                append_Data_textBox("Data is not correct");

                return null;
            }

            // The key position advances by the padding count too, so the remaining bytes line up
            // with the positions the encoder used.
            passCode_index = passCode_index + pass_len;
            // Four data-length bytes, little-endian, each with its key byte removed.
            var msg_data_len = BitConverter.ToInt32(new byte[] {
                (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]),
                (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]),
                (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]),
                (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)])
            }, 0);


            // Header is 4 tick + 1 checksum + 1 password length + 1 padding length + 4 data length
            // bytes plus the padding; e.g. 41 bytes with 10 padding leaves 41 - 4 - 1 - 1 - 4 - 10
            // - 1 = 20 data bytes.
            if (msg_data_len != (encData_len - 4 - 1 - 1 - 4 - pass_len - 1))
            {
                append_Data_textBox("Data is not correct");

                return null;
            }

            // Every remaining byte is message data.
            while (encData_index < encData_len)
            {
                tempBuffer[tempBuffer_index++] = (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]);
            }

            readData = Encoding.Default.GetString(tempBuffer);

            return readData;
        }

        //Decode data to add various padding to the data as security measures
        private String Decode_data(String info_data, String pass_data)
        {
            // Same decoding as the byte-array overload, but the payload arrives as hex text, as
            // typed into the data box for Decode_button_Click.
            String readData;
            byte[] passArr;

            byte[] tempData = StringToByteArray(info_data);

            byte[] pass_dataArray = Encoding.Default.GetBytes(pass_data);
            int passLength = pass_dataArray.Length;


            int encData_len = tempData.Length;

            byte[] timeTick_buffer = new byte[4];
            byte[] tempBuffer = new byte[encData_len];

            Array.Clear(tempBuffer, 0, encData_len);

            int encData_index = 0;
            int tempBuffer_index = 0;
            int passCode_index = 0;
            int ticket_checksum = 0;
            int pass_len;

            passArr = new byte[4 + passLength];
            Array.Copy(pass_dataArray, passArr, passLength);

            for (int index = 0; index < 4; index++)
            {
                timeTick_buffer[index] = tempData[encData_index];
                ticket_checksum += tempData[encData_index];

                encData_index++;
            }

            Array.Copy(timeTick_buffer, 0, passArr, passLength, 4);


            ticket_checksum = (byte)ticket_checksum;
            passCode_index = ticket_checksum;

            if ((byte)(ticket_checksum + tempData[encData_index++]) != 0)
            {
                append_Data_textBox("Data is not correct");

                return null;
            }

            passCode_index = (byte)passCode_index;

            if ((byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]) != passLength)
            {
                append_Data_textBox("Password is not correct");

                return null;
            }

            pass_len = (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]);

            encData_index = pass_len + encData_index;

            if (encData_index > encData_len)
            {
                append_Data_textBox("Data is not correct");

                return null;
            }

            passCode_index = passCode_index + pass_len;
            var msg_data_len = BitConverter.ToInt32(new byte[] {
                (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]),
                (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]),
                (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]),
                (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)])
            }, 0);


            if (msg_data_len != (encData_len - 4 - 1 - 1 - 4 - pass_len - 1))
            {
                append_Data_textBox("Data is not correct");

                return null;
            }

            while (encData_index < encData_len)
            {
                tempBuffer[tempBuffer_index++] = (byte)(tempData[encData_index++] - passArr[passCode_index++ % (passLength + 4)]);
            }

            readData = Encoding.Default.GetString(tempBuffer);

            return readData;
        }


        /// <summary>
        /// Builds the payload Decode_data reads: 4 tick bytes, checksum, password length, padding
        /// length, 6 to 15 random padding bytes, 4 data-length bytes, then the data. Every byte
        /// after the checksum has a key byte added, mod 256, from a position that starts at the
        /// tick sum and advances by one per byte.
        /// </summary>
        private byte[] Encode_data(String info_data, String pass_data)
        {
            byte[] encodedData;
            byte[] passArr;

            byte[] data_inputbyte = Encoding.Default.GetBytes(info_data);
            byte[] pass_dataArray = Encoding.Default.GetBytes(pass_data);
            int passLength = pass_dataArray.Length;
            int dataLen = data_inputbyte.Length;

            byte[] getLength = BitConverter.GetBytes(dataLen);

            // 10 covers the tick bytes, checksum, password length byte and four length bytes; the
            // padding and its count byte are added next, e.g. 20 data bytes with 10 padding give
            // 41.
            int total_len = 10 + dataLen;

            Random rnd = new Random();
            // Next(6, 16) excludes 16, so padding is 6 to 15 bytes.
            byte append_array_len = (byte)rnd.Next(6, 16);
            total_len = total_len + append_array_len + 1;
            encodedData = new byte[total_len];


            // Only the first four of the eight tick bytes are used, as header and as the key's
            // tail.
            byte[] timeTick_buffer = BitConverter.GetBytes(DateTime.Now.Ticks);

            passArr = new byte[4 + passLength];
            Array.Copy(pass_dataArray, passArr, passLength);

            Array.Copy(timeTick_buffer, 0, passArr, passLength, 4);

            int totalIndex = 0;
            int ticket_checksum = 0;
            int passCode_Index = 0;

            for (int index = 0; index < 4; index++)
            {
                encodedData[totalIndex] = timeTick_buffer[index];
                ticket_checksum += timeTick_buffer[index];
                totalIndex++;
            }


            // The low byte of the tick sum is the starting key position, which Decode_data
            // recomputes from the same bytes.
            ticket_checksum = (byte)ticket_checksum;
            passCode_Index = ticket_checksum;

            // Stored as the negation so that sum plus checksum wraps to 0, the test Decode_data
            // applies first.
            ticket_checksum = (byte)(0 - ticket_checksum);
            encodedData[totalIndex++] = (byte)ticket_checksum;

            // Password length is stored encoded; Decode_data compares it with the typed password's
            // length.
            encodedData[totalIndex++] = (byte)(passLength + passArr[passCode_Index++ % (passLength + 4)]);
            encodedData[totalIndex++] = (byte)(append_array_len + passArr[passCode_Index++ % (passLength + 4)]);

            for (int index = 0; index < append_array_len; index++) //just append complete random garbaged data as add-on
            {
                rnd = new Random();
                byte tempData = (byte)rnd.Next(1, 2555);
                encodedData[totalIndex++] = (byte)(tempData + passArr[passCode_Index++ % (passLength + 4)]);
            }

            // Data length in BitConverter's byte order, which Decode_data reads back with ToInt32.
            encodedData[totalIndex++] = (byte)(getLength[0] + passArr[passCode_Index++ % (passLength + 4)]);
            encodedData[totalIndex++] = (byte)(getLength[1] + passArr[passCode_Index++ % (passLength + 4)]);
            encodedData[totalIndex++] = (byte)(getLength[2] + passArr[passCode_Index++ % (passLength + 4)]);
            encodedData[totalIndex++] = (byte)(getLength[3] + passArr[passCode_Index++ % (passLength + 4)]);

            for (int index = 0; index < dataLen; index++)
            {
                encodedData[totalIndex++] = (byte)(data_inputbyte[index] + passArr[passCode_Index++ % (passLength + 4)]);
            }


            return encodedData;
        }


        /// <summary>
        /// Called by the proximity device once the published NDEF:WriteTag message has gone out to
        /// a tag; marks success, closes leftover fail and progress boxes, stops publishing and
        /// clears NFC_writeID, which DeviceArrived then uses to tell success from failure.
        /// </summary>
        private void TransferedHandle(ProximityDevice sender, long messageId)
        {
            nfc_write_flag = 99; // write successful
            IntPtr hwnd;

            //message box auto close
            do
            {
                // Repeats until no window with this caption remains, so duplicate boxes are all
                // closed.
                hwnd = FindWindow(null, "Write Tag Fail");
                if (hwnd != IntPtr.Zero)
                {
                    SendMessage(hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
            } while (hwnd != IntPtr.Zero);

            do
            {
                hwnd = FindWindow(null, "Write Tag process 1");
                if (hwnd != IntPtr.Zero)
                {
                    SendMessage(hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
            } while (hwnd != IntPtr.Zero);


            AutoClosingMessageBox.Show("Write success .", "Success", 2200);

            // Publishing continues until stopped, so without this the same record would be offered
            // to the next tag.
            _proximityDevice.StopPublishingMessage(messageId);//stop writing

            // Only clears the id when the finished message is the current write, leaving a newer
            // write's id alone.
            if (NFC_writeID == messageId) //writing stopped
            {
                NFC_writeID = 0;
            }
        }

        /// <summary>
        /// Hooked only while writing, by NFCWrite_Btn_Click; uses nfc_write_flag to decide whether
        /// the write has ended.
        /// </summary>
        private void _proximityDevice_DeviceArrived(ProximityDevice sender)
        {
            IntPtr hwnd;

            switch (nfc_write_flag)
            {
                case 0: //no NFC found in the past or timeout
                    break;
                case 1: //looking for NFC for write
                    using (DataWriter dataWriter = new DataWriter())
                    {
                        do
                        {
                            hwnd = FindWindow(null, "Write Tag process 1");
                            if (hwnd != IntPtr.Zero)
                            {
                                SendMessage(hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                            }
                        } while (hwnd != IntPtr.Zero);

                        // The id is zero only if TransferedHandle already ran for this write,
                        // meaning the tag took the data.
                        if (NFC_writeID == 0)
                        {

                            nfc_write_flag = 99;
                        }
                        else
                        {
                            // State 3 keeps MessageReceivedHandler from closing this box, and
                            // DeviceDeparted returns to 0 when the tag leaves.
                            ShowMessageBox("Write Tag Fail.", "Write Tag Fail");
                            nfc_write_flag = 3; //fail
                        }

                    }
                    break;

                // After success, close progress boxes and unhook this handler so later taps go
                // straight to reading in state 0.
                case 99:
                    do
                    {
                        hwnd = FindWindow(null, "Write Tag process 1");
                        if (hwnd != IntPtr.Zero)
                        {
                            SendMessage(hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                        }
                    } while (hwnd != IntPtr.Zero);

                    do
                    {
                        hwnd = FindWindow(null, "Write Tag process 2");
                        if (hwnd != IntPtr.Zero)
                        {
                            SendMessage(hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                        }
                    } while (hwnd != IntPtr.Zero);

                    if (_proximityDevice != null)
                        _proximityDevice.DeviceArrived -= _proximityDevice_DeviceArrived;

                    nfc_write_flag = 0;
                    break;

            }

        }

        /// <summary>
        /// Shows the box on a new thread so the caller, often an NFC callback, returns at once;
        /// these boxes are closed later by caption through FindWindow.
        /// </summary>
        private void ShowMessageBox(string text, string caption)
        {
            var thread = new System.Threading.Thread(() =>
            {
                MyMessageBox(text, caption);
            });

            thread.Start();
        }

        void MyMessageBox(string text, string caption)
        {
            MessageBox.Show(text, caption);
        }

        /// <summary>
        /// Clears the size label; in states 1 and 99 the data box is kept, state 3 goes back to
        /// idle, and otherwise the decoded text is cleared when the tag leaves.
        /// </summary>
        private void _proximityDevice_DeviceDeparted(ProximityDevice sender)
        {
            append_label_TagLength("");
            switch (nfc_write_flag)
            {
                case 3:
                    nfc_write_flag = 0;
                    break;
                case 1:
                case 99:
                    break;
                case 2:
                default:
                    append_Data_textBox("");
                    break;
            }

            //no NFC tag on the screen now, do not write just yet
        }


        /// <summary>
        /// Validates input, encodes the data, builds one NDEF MIME record and publishes it as a tag
        /// write, then waits in state 1 for a tag to arrive.
        /// </summary>
        private void NFCWrite_Btn_Click(object sender, EventArgs e)
        {
            

            int data_len = Data_textBox.Text.Length;
            int pass_len = Pass_textBox.Text.Length;

            // A write is already waiting for a tag, so further clicks are ignored.
            if (nfc_write_flag == 1) //looking for NFC for write
            {
                return;
            }

            if ((nfc_write_flag == 99) && (_proximityDevice != null))
            {
                _proximityDevice.DeviceArrived -= _proximityDevice_DeviceArrived;
            }


            encode_op_counter++;
            // Lengths count UTF-16 chars: at least 6 for the password and 10 for the message.
            if (pass_len < 6)
            {
                MessageBox.Show("Password too short.");
                return;
            }
            if (data_len < 10)
            {
                MessageBox.Show("Please assign enough Message for writing.");
                return;
            }

            var data_outArray = Encode_data(Data_textBox.Text, Pass_textBox.Text);

            if (_proximityDevice == null)
            {
                label_noNFC.Visible = true;
                return;
            }

            // Stays 0 while the handler is hooked; it becomes 1 only after the progress box is
            // shown.
            nfc_write_flag = 0x0;

            // Removing before adding keeps the handler attached once however often the button is
            // clicked.
            _proximityDevice.DeviceArrived -= _proximityDevice_DeviceArrived;
            _proximityDevice.DeviceArrived += _proximityDevice_DeviceArrived; // enumerate for write

            string mimeType = "text/Password";

            // 6 header bytes plus type plus payload, e.g. a 13-char type and a 41-byte payload
            // give 60 bytes.
            byte[] byteArray = new byte[6 + mimeType.Length + data_outArray.Length];
            byte[] bytePacketLength = BitConverter.GetBytes(data_outArray.Length);
            byte[] byteMimeType = Encoding.UTF8.GetBytes(mimeType);


            int index = 0;
            // 0xC2 sets the message-begin and message-end flags, clears the short-record flag so a
            // 4-byte payload length follows, and sets type name format 2, a MIME media type.
            byteArray[index++] = (0xC2); //NDEF MIME UTF8 Format
            byteArray[index++] = ((byte)mimeType.Length); // MIME Type Length
            // Reversing BitConverter's bytes puts the length most significant byte first, as NDEF
            // requires, on a little-endian machine.
            byteArray[index++] = (bytePacketLength[3]); // Payload Length
            byteArray[index++] = (bytePacketLength[2]); // Payload Length
            byteArray[index++] = (bytePacketLength[1]); // Payload Length
            byteArray[index++] = (bytePacketLength[0]); // Payload Length

            for (int Loop = 0; Loop < mimeType.Length; Loop++)
                byteArray[index++] = byteMimeType[Loop]; //mime type

            for (int Loop = 0; Loop < data_outArray.Length; Loop++)
                byteArray[index++] = data_outArray[Loop]; //payload

            WriteTagArray = byteArray;

            ShowMessageBox("Device not found. Please re-tap NFC device", "Write Tag process 1");
            nfc_write_flag = 1;

            // DataWriter collects the bytes and DetachBuffer hands them to PublishBinaryMessage.
            using (DataWriter dataWriter = new DataWriter())
            {
                dataWriter.ByteOrder = Windows.Storage.Streams.ByteOrder.BigEndian;
                dataWriter.WriteBytes(WriteTagArray);//write data into nfc chip
                if (_proximityDevice != null)
                {
                    // Ends any earlier publication before starting the new one.
                    _proximityDevice.StopPublishingMessage(NFC_writeID); //a previous write that never finished
                    NFC_writeID = _proximityDevice.PublishBinaryMessage("NDEF:WriteTag", dataWriter.DetachBuffer(), TransferedHandle);
                }
                
            }


            //waiting NFC tag arrive.
        }


        /// <summary>
        /// Handler for the hidden Decode button: decodes hex text in the data box with the current
        /// password and replaces the text only when decoding succeeds.
        /// </summary>
        private void Decode_button_Click(object sender, EventArgs e)
        {
            int oddNum = Data_textBox.Text.Length % 2;
            if (oddNum == 1)
            {
                MessageBox.Show("Wrong Data", "Decode data");
                return;
            }
            if (Pass_textBox.Text.Length > 0)
            {
                string temp =  Decode_data(Data_textBox.Text, Pass_textBox.Text);
                if (temp != null)
                {
                    Data_textBox.Text = temp;
                }
                encode_op_counter = 0;
            }

        }

        /// <summary>
        /// Handles each NDEF message read from a tag: records the used size, walks the records,
        /// extracts each payload and shows its decoded text.
        /// </summary>
        private void MessageReceivedHandler(ProximityDevice sender, ProximityMessage message)
        {
            IntPtr hwnd;

            //message box auto close
            if (nfc_write_flag != 3)
            {
                do
                {
                    hwnd = FindWindow(null, "Write Tag Fail");
                    if (hwnd != IntPtr.Zero)
                    {
                        SendMessage(hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                    }
                } while (hwnd != IntPtr.Zero);    

            }

            // Only decodes in idle state, so a tag tapped during a write is not read.
            if (nfc_write_flag != 0)
            {
                return;
            }

            try
            {
                using (DataReader dataReader = DataReader.FromBuffer(message.Data))
                { 

                    uint length = dataReader.UnconsumedBufferLength;

                    used_size = (int)length;

                    append_label_TagLength("  Tag size: " + tag_totalSize + "\r\nUsed size: " + used_size);


                    Byte[] buff = new Byte[dataReader.UnconsumedBufferLength];

                    dataReader.ReadBytes(buff);

                        int index =0;
                        // Record header: byte 0 flags, byte 1 type length, bytes 2 to 5 payload
                        // length most significant first.
                        byte temp = buff[1+index];
                        byte[] tempArray = new byte[4];
                        // Bytes are reversed into tempArray so BitConverter reads the big-endian
                        // length.
                        tempArray[3] = buff[2];
                        tempArray[2] = buff[3];
                        tempArray[1] = buff[4];
                        tempArray[0] = buff[5];
                        var PacketLength = BitConverter.ToInt32(tempArray, 0);

                    // Each pass steps index past one record of 6 header bytes, the type and the
                    // payload.
                    while (index < length)
                    {

                        //get the payload and Deserialize the string back to the NDEF format
                        temp = buff[1 + index];
                        tempArray[3] = buff[2];
                        tempArray[2] = buff[3];
                        tempArray[1] = buff[4];
                        tempArray[0] = buff[5];
                        PacketLength = BitConverter.ToInt32(tempArray, 0);

                        byte[] tempTitle = new byte[temp];
                        byte[] tempdata = new byte[PacketLength];
                   
                        for (int i = 0; i < temp; i++)
                        {
                            tempTitle[i] = buff[6 + index + i];
                        }

                        if (PacketLength > length)
                        {
                            return;
                        }

                        for (int i = 0; i < PacketLength; i++)
                        {
                            tempdata[i] = buff[6 + index + temp + i];
                        }

                        // Decoding uses whatever password is typed now; on failure Decode_data has
                        // already put its error text in the box.
                        String newValue = Decode_data(tempdata, Pass_textBox.Text);
                        if (newValue != null)
                        {
                            append_Data_textBox(newValue);
                        }

                        write_flag = 0;

                        index = (index + 6 + temp + PacketLength);
                    }
                } // using DataReader
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces, not appends, the data box text; NFC callbacks arrive off the UI thread, so the
        /// call is re-run on it through Invoke.
        /// </summary>
        private void append_Data_textBox(string value)
        {
            if (this.InvokeRequired)
                this.Invoke(new Action<string>(append_Data_textBox), new object[] { value });
            else
            {
                Data_textBox.Clear();
                Data_textBox.Text = value;
            }
        }

        /// <summary>
        /// Same UI-thread marshaling as append_Data_textBox, for the tag size label.
        /// </summary>
        private void append_label_TagLength(string value)
        {
            if (this.InvokeRequired)
                this.Invoke(new Action<string>(append_label_TagLength), new object[] { value });
            else
            {
                label_TagLength.Text = value;
            }
        }

        private void Data_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            encode_op_counter = 0;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The WriteableTag message starts with the tag's writable capacity as a 4-byte integer.
        /// </summary>
        private void MessageSizeHandler(ProximityDevice sender, ProximityMessage message)
        {

            using (DataReader dataReader = DataReader.FromBuffer(message.Data))
            {
                Byte[] buff = new Byte[dataReader.UnconsumedBufferLength];

                dataReader.ReadBytes(buff);

                tag_totalSize = BitConverter.ToInt32(buff, 0);

                append_label_TagLength("  Tag size: " + tag_totalSize + "\r\nUsed size: " + used_size);
            }
        }

        /// <summary>
        /// Acquires the default proximity device and subscribes for tag size and NDEF reads;
        /// GetDefault returns null without NFC hardware, which shows the red label. DeviceArrived
        /// is hooked only when writing.
        /// </summary>
        private void proximity_init()
        {
            if (this.paltformsupport)
            {

                _proximityDevice = ProximityDevice.GetDefault();

                if (_proximityDevice != null)
                {
                    label_noNFC.Visible = false;
                    _proximityDevice.DeviceDeparted += _proximityDevice_DeviceDeparted;

                    //get tag_size
                    tag_totalSize = 0;
                    _MessageWriteTag = _proximityDevice.SubscribeForMessage("WriteableTag", MessageSizeHandler);

                    _MessageType = _proximityDevice.SubscribeForMessage(ReadTagstr, MessageReceivedHandler);
                }
                else
                {
                    label_noNFC.Visible = true;
                }
            }

        }


        /// <summary>
        /// Locks the data box and write button until Pass_textBox_KeyUp sees a password.
        /// </summary>
        private void PassTxt_Shown(object sender, EventArgs e)
        {
            Data_textBox.Enabled = false;
            NFCWrite_Btn.Enabled = false;

            Data_textBox.Text = "Please type in Tag's password";
            Data_textBox.Font = new Font(Data_textBox.Font.FontFamily, 16);
        }

        private void PassTxt_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reached only when FormClosing let the close proceed; unhooks device events and stops
        /// both subscriptions.
        /// </summary>
        private void PassTxt_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.exit_flag == 0)
            {
                this.Hide();
            }

            if (_proximityDevice != null)
            {
                _proximityDevice.DeviceDeparted -= _proximityDevice_DeviceDeparted;
                _proximityDevice.DeviceArrived -= _proximityDevice_DeviceArrived;              

                _proximityDevice.StopSubscribingForMessage(_MessageType);
                _proximityDevice.StopSubscribingForMessage(_MessageWriteTag);
            }
        }

        /// <summary>
        /// exit_flag must be 1 before Close, or FormClosing cancels the close and hides the window.
        /// </summary>
        private void Ext_btn_Click(object sender, EventArgs e)
        {
            exit_flag = 1;
            this.Close();
        }

        /// <summary>
        /// In hide mode the close is cancelled and the window hidden; a pending write is stopped
        /// either way.
        /// </summary>
        private void PassTxt_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.exit_flag == 0)
            {
                this.Hide();
                e.Cancel = true; //prevent it from being closed
                this.main_exit_type = 153; // back to main page.
            }
            if (NFC_writeID != 0)
                _proximityDevice.StopPublishingMessage(NFC_writeID); //stop writing process
    
        }

        private void NFCWrite_Btn_MouseMove(object sender, MouseEventArgs e)
        {
            label_Status.Text = "Write data to NFC tag";
        }

        private void NFCWrite_Btn_MouseLeave(object sender, EventArgs e)
        {
            label_Status.Text = "";
        }

        private void Ext_btn_MouseMove(object sender, MouseEventArgs e)
        {
            label_Status.Text = "Exit";
        }

        private void Ext_btn_MouseLeave(object sender, EventArgs e)
        {
            label_Status.Text = ""; 
        }

        /// <summary>
        /// Closes every window titled "Empty NFC Tag".
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) //use to close message box
        {
            IntPtr hwnd;

            //message box auto close
            do
            {
                hwnd = FindWindow(null, "Empty NFC Tag");
                if (hwnd != IntPtr.Zero)
                {
                    SendMessage(hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
            } while (hwnd != IntPtr.Zero);
        }

        /// <summary>
        /// Every key release with more than two password chars unlocks writing and clears the data
        /// box; the first such release also initialises NFC.
        /// </summary>
        private void Pass_textBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (Pass_textBox.Text.Length > 2)
            {
                Data_textBox.Enabled = true;
                NFCWrite_Btn.Enabled = true;

                Data_textBox.Text = "";
                Data_textBox.Font = new Font(Data_textBox.Font.FontFamily, 10);

                if (this.paltformsupport && _proximityDevice == null)
                {
                    proximity_init();
                }

            }

        }

        /// <summary>
        /// Disposes designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: Data_textBox accepts at most 1107 chars, Decode_button starts hidden
        /// and all control and form events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PassTxt));
            this.Data_textBox = new TextBox();
            this.Pass_textBox = new TextBox();
            this.label1 = new Label();
            this.label_noNFC = new Label();
            this.label_Status = new Label();
            this.Label_TagLen = new Label();
            this.Ext_btn = new Button();
            this.pictureBox3 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.NFCWrite_Btn = new Button();
            this.Decode_button = new Button();
            this.pictureBox1 = new PictureBox();
            this.label_TagLength = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Data_textBox
            // 
            this.Data_textBox.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Data_textBox.Location = new Point(198, 80);
            this.Data_textBox.MaxLength = 1107;
            this.Data_textBox.Multiline = true;
            this.Data_textBox.Name = "Data_textBox";
            this.Data_textBox.ScrollBars = ScrollBars.Vertical;
            this.Data_textBox.Size = new Size(420, 253);
            this.Data_textBox.TabIndex = 1;
            this.Data_textBox.KeyPress += new KeyPressEventHandler(this.Data_textBox_KeyPress);
            // 
            // Pass_textBox
            // 
            this.Pass_textBox.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Pass_textBox.Location = new Point(260, 36);
            this.Pass_textBox.Name = "Pass_textBox";
            this.Pass_textBox.PasswordChar = '*';
            this.Pass_textBox.Size = new Size(358, 27);
            this.Pass_textBox.TabIndex = 0;
            this.Pass_textBox.KeyUp += new KeyEventHandler(this.Pass_textBox_KeyUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(195, 40);
            this.label1.Name = "label1";
            this.label1.Size = new Size(59, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Password :";
            // 
            // label_noNFC
            // 
            this.label_noNFC.AutoSize = true;
            this.label_noNFC.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label_noNFC.ForeColor = Color.Red;
            this.label_noNFC.Location = new Point(37, 103);
            this.label_noNFC.Name = "label_noNFC";
            this.label_noNFC.Size = new Size(104, 20);
            this.label_noNFC.TabIndex = 25;
            this.label_noNFC.Text = "NFC not exist";
            this.label_noNFC.Visible = false;
            // 
            // label_Status
            // 
            this.label_Status.AutoSize = true;
            this.label_Status.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label_Status.ForeColor = SystemColors.ButtonHighlight;
            this.label_Status.Location = new Point(202, 350);
            this.label_Status.Name = "label_Status";
            this.label_Status.Size = new Size(0, 25);
            this.label_Status.TabIndex = 29;
            // 
            // Label_TagLen
            // 
            this.Label_TagLen.AutoSize = true;
            this.Label_TagLen.Font = new Font("Calibri", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Label_TagLen.ForeColor = SystemColors.ControlDarkDark;
            this.Label_TagLen.Location = new Point(717, 367);
            this.Label_TagLen.Name = "Label_TagLen";
            this.Label_TagLen.Size = new Size(0, 13);
            this.Label_TagLen.TabIndex = 30;
            // 
            // Ext_btn
            // 
            this.Ext_btn.BackgroundImage = global::NFCALA.Properties.Resources.exit1;
            this.Ext_btn.BackgroundImageLayout = ImageLayout.Stretch;
            this.Ext_btn.FlatAppearance.BorderSize = 0;
            this.Ext_btn.FlatStyle = FlatStyle.Flat;
            this.Ext_btn.Location = new Point(650, 247);
            this.Ext_btn.Name = "Ext_btn";
            this.Ext_btn.Size = new Size(90, 90);
            this.Ext_btn.TabIndex = 26;
            this.Ext_btn.UseVisualStyleBackColor = true;
            this.Ext_btn.Click += new EventHandler(this.Ext_btn_Click);
            this.Ext_btn.MouseLeave += new EventHandler(this.Ext_btn_MouseLeave);
            this.Ext_btn.MouseMove += new MouseEventHandler(this.Ext_btn_MouseMove);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::NFCALA.Properties.Resources.str_Password;
            this.pictureBox3.InitialImage = ((Image)(resources.GetObject("pictureBox3.InitialImage")));
            this.pictureBox3.Location = new Point(166, 28);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(88, 35);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 12;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.AliceBlue;
            this.pictureBox2.BackgroundImage = global::NFCALA.Properties.Resources.NFC;
            this.pictureBox2.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox2.InitialImage = ((Image)(resources.GetObject("pictureBox2.InitialImage")));
            this.pictureBox2.Location = new Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(160, 199);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 11;
            this.pictureBox2.TabStop = false;
            // 
            // NFCWrite_Btn
            // 
            this.NFCWrite_Btn.BackgroundImage = global::NFCALA.Properties.Resources.NFCWrite1;
            this.NFCWrite_Btn.BackgroundImageLayout = ImageLayout.Stretch;
            this.NFCWrite_Btn.FlatAppearance.BorderSize = 0;
            this.NFCWrite_Btn.FlatStyle = FlatStyle.Flat;
            this.NFCWrite_Btn.Location = new Point(663, 141);
            this.NFCWrite_Btn.Name = "NFCWrite_Btn";
            this.NFCWrite_Btn.Size = new Size(90, 90);
            this.NFCWrite_Btn.TabIndex = 5;
            this.NFCWrite_Btn.UseVisualStyleBackColor = true;
            this.NFCWrite_Btn.Click += new EventHandler(this.NFCWrite_Btn_Click);
            this.NFCWrite_Btn.MouseLeave += new EventHandler(this.NFCWrite_Btn_MouseLeave);
            this.NFCWrite_Btn.MouseMove += new MouseEventHandler(this.NFCWrite_Btn_MouseMove);
            // 
            // Decode_button
            // 
            this.Decode_button.BackgroundImage = global::NFCALA.Properties.Resources.unlock;
            this.Decode_button.BackgroundImageLayout = ImageLayout.Stretch;
            this.Decode_button.FlatAppearance.BorderSize = 0;
            this.Decode_button.FlatStyle = FlatStyle.Flat;
            this.Decode_button.Location = new Point(663, 36);
            this.Decode_button.Name = "Decode_button";
            this.Decode_button.Size = new Size(77, 74);
            this.Decode_button.TabIndex = 4;
            this.Decode_button.UseVisualStyleBackColor = true;
            this.Decode_button.Visible = false;
            this.Decode_button.Click += new EventHandler(this.Decode_button_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.FromArgb(0, 109, 187);
            this.pictureBox1.BackgroundImage = global::NFCALA.Properties.Resources._4PS1;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox1.Location = new Point(10, 230);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(145, 145);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // label_TagLength
            // 
            this.label_TagLength.AutoSize = true;
            this.label_TagLength.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label_TagLength.ForeColor = SystemColors.ButtonHighlight;
            this.label_TagLength.Location = new Point(625, 28);
            this.label_TagLength.Name = "label_TagLength";
            this.label_TagLength.Size = new Size(0, 20);
            this.label_TagLength.TabIndex = 31;
            // 
            // PassTxt
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = Color.FromArgb(0, 109, 187);
            this.ClientSize = new Size(765, 389);
            this.Controls.Add(this.label_TagLength);
            this.Controls.Add(this.Label_TagLen);
            this.Controls.Add(this.label_Status);
            this.Controls.Add(this.Ext_btn);
            this.Controls.Add(this.label_noNFC);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.NFCWrite_Btn);
            this.Controls.Add(this.Decode_button);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Pass_textBox);
            this.Controls.Add(this.Data_textBox);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PassTxt";
            this.Text = "Password record";
            this.FormClosing += new FormClosingEventHandler(this.PassTxt_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.PassTxt_FormClosed);
            this.Load += new EventHandler(this.PassTxt_Load);
            this.Shown += new EventHandler(this.PassTxt_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
