// Stand-in for the ePenGateway SDK: the pen's gateway is a device that this machine lacks.
// _ConnectOpen opens a stand-in device, which reads pen samples from the text file that the
// environment variable EPEN_SAMPLES names, one sample a line, "status x y" in device coordinates
// (status 17: pen on paper; 0: lifted). Lines appended while connected are read too.
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ePenGateway
{
    public enum eDeviceType
    {
        COLORFILM
    }

    public enum cmdId
    {
        DEVICE_VERSION
    }

    public enum NODE_STATUS
    {
        DEVICE_INIT_BTN
    }

    public class ePenController
    {
        public delegate void returnPointData(byte bIndex, byte bPenStatus, short bx, short by, short bPress);

        public delegate void nodeStatusHandler(NODE_STATUS ns);

        public delegate void gatewayVersionHandler(string strVersion, byte bCustomNum, byte bClassNum, byte bDeviceNum, string strMac);

        public event nodeStatusHandler nodeStatusEvt;

        public event gatewayVersionHandler gatewatVersionEvt;

        private const string Mac = "00e04c5a3b1f";

        private static readonly ePenController instance = new ePenController();

        private returnPointData pointData;

        private Timer sampleTimer;

        private long readPosition;

        public static ePenController GetInstance()
        {
            return instance;
        }

        public void initDeletgate(ref returnPointData callback)
        {
            pointData = callback;
        }

        public void _ConnectInitialize(eDeviceType deviceType, IntPtr handle)
        {
            readPosition = 0;
        }

        public int _ConnectOpen()
        {
            sampleTimer = new Timer { Interval = 20 };
            sampleTimer.Tick += (sender, e) => ReadSamples();
            sampleTimer.Start();
            nodeStatusEvt?.Invoke(NODE_STATUS.DEVICE_INIT_BTN);
            return 0;
        }

        public void _Send(cmdId command)
        {
            if (command == cmdId.DEVICE_VERSION)
                gatewatVersionEvt?.Invoke("1.0", 0, 0, 0, Mac);
        }

        public void _CloseConnect()
        {
            sampleTimer?.Stop();
        }

        /// <summary>
        /// Releases the connection: its reading, its callback and the event subscribers.
        /// </summary>
        public void _ConnectDispose()
        {
            sampleTimer?.Dispose();
            sampleTimer = null;
            pointData = null;
            nodeStatusEvt = null;
            gatewatVersionEvt = null;
        }

        /// <summary>
        /// Hands each whole line written since the last read to the registered callback.
        /// </summary>
        private void ReadSamples()
        {
            string path = Environment.GetEnvironmentVariable("EPEN_SAMPLES");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return;
            string text;
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = readPosition;
                text = new StreamReader(stream, Encoding.ASCII).ReadToEnd();
            }
            int end = text.LastIndexOf('\n') + 1;
            readPosition += end;
            foreach (string line in text.Substring(0, end).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 3)
                    pointData?.Invoke(0, byte.Parse(fields[0]), short.Parse(fields[1]), short.Parse(fields[2]), 0);
            }
        }
    }
}
