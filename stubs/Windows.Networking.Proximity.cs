// Stand-in for the Windows Runtime API Windows.Networking.Proximity, which this machine lacks.
// A plain stand-in for the NFC reader and its tag: the file named by the environment variable
// NFC_TAG is the tag. While the file is there the tag lies on the reader, its bytes are the tag's
// NDEF message, and an empty file is a blank tag. Without NFC_TAG there is no reader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Windows.Storage.Streams;

namespace Windows.Networking.Proximity
{
    public delegate void DeviceArrivedEventHandler(ProximityDevice sender);

    public delegate void DeviceDepartedEventHandler(ProximityDevice sender);

    public delegate void MessageReceivedHandler(ProximityDevice sender, ProximityMessage message);

    public delegate void MessageTransmittedHandler(ProximityDevice sender, long messageId);

    public sealed class ProximityMessage
    {
        internal ProximityMessage(byte[] data)
        {
            Data = new ByteBuffer(data);
        }

        public IBuffer Data { get; private set; }
    }

    public sealed class ProximityDevice
    {
        /// <summary>
        /// Every tag reports this one capacity in this stub, while a real reader sends the writable
        /// size of the tag actually present.
        /// </summary>
        private const int TagCapacity = 888;
        private static readonly object readerLock = new object();
        private static ProximityDevice reader;

        private readonly Dictionary<long, KeyValuePair<string, MessageReceivedHandler>> subscriptions = new Dictionary<long, KeyValuePair<string, MessageReceivedHandler>>();
        private readonly Dictionary<long, KeyValuePair<byte[], MessageTransmittedHandler>> publications = new Dictionary<long, KeyValuePair<byte[], MessageTransmittedHandler>>();
        private long lastId;

        public event DeviceArrivedEventHandler DeviceArrived;
        public event DeviceDepartedEventHandler DeviceDeparted;

        private ProximityDevice()
        {
        }

        public static ProximityDevice GetDefault()
        {
            if (Environment.GetEnvironmentVariable("NFC_TAG") == null)
                return null;
            lock (readerLock)
            {
                if (reader == null)
                {
                    reader = new ProximityDevice();
                    new Thread(reader.Watch) { IsBackground = true, Name = "NFC reader" }.Start();
                }
                return reader;
            }
        }

        public long SubscribeForMessage(string messageType, MessageReceivedHandler messageReceivedHandler)
        {
            long id = Interlocked.Increment(ref lastId);
            lock (subscriptions)
                subscriptions[id] = new KeyValuePair<string, MessageReceivedHandler>(messageType, messageReceivedHandler);
            return id;
        }

        public void StopSubscribingForMessage(long subscriptionId)
        {
            lock (subscriptions)
                subscriptions.Remove(subscriptionId);
        }

        public long PublishBinaryMessage(string messageType, IBuffer message)
        {
            return PublishBinaryMessage(messageType, message, null);
        }

        public long PublishBinaryMessage(string messageType, IBuffer message, MessageTransmittedHandler messageTransmittedHandler)
        {
            long id = Interlocked.Increment(ref lastId);
            // Only NDEF:WriteTag messages reach this reader's tag; others are published to no one.
            if (messageType == "NDEF:WriteTag")
                lock (publications)
                    publications[id] = new KeyValuePair<byte[], MessageTransmittedHandler>(((ByteBuffer)message).Bytes, messageTransmittedHandler);
            return id;
        }

        public void StopPublishingMessage(long messageId)
        {
            lock (publications)
                publications.Remove(messageId);
        }

        // The reader's own thread: it looks at the tag file about every 200 ms and raises
        // every event and handler itself, one at a time.
        private void Watch()
        {
            bool tagPresent = false;
            while (true)
            {
                string tag = Environment.GetEnvironmentVariable("NFC_TAG");
                bool present = tag != null && File.Exists(tag);
                if (present && !tagPresent)
                    TagArrived(tag);
                else if (!present && tagPresent && DeviceDeparted != null)
                    DeviceDeparted(this);
                tagPresent = present;
                // Arrival and departure are found by polling, so events come up to about 200 ms
                // after the file appears or goes; a real reader raises them as the tag enters or
                // leaves its field.
                Thread.Sleep(200);
            }
        }

        private void TagArrived(string tag)
        {
            if (DeviceArrived != null)
                DeviceArrived(this);
            foreach (var handler in Subscribers("WriteableTag"))
                handler(this, new ProximityMessage(BitConverter.GetBytes(TagCapacity)));
            byte[] content = File.ReadAllBytes(tag);
            if (content.Length > 0)
                foreach (var handler in Subscribers("NDEF"))
                    handler(this, new ProximityMessage(content));
            long[] ids;
            lock (publications)
                ids = publications.Keys.ToArray();
            foreach (long id in ids)
            {
                KeyValuePair<byte[], MessageTransmittedHandler> publication;
                lock (publications)
                    if (!publications.TryGetValue(id, out publication))
                        continue;
                File.WriteAllBytes(tag, publication.Key);
                if (publication.Value != null)
                    publication.Value(this, id);
            }
        }

        private List<MessageReceivedHandler> Subscribers(string messageType)
        {
            lock (subscriptions)
                return subscriptions.Values.Where(s => s.Key == messageType).Select(s => s.Value).ToList();
        }
    }
}
