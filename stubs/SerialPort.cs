// Stand-in for System.IO.Ports.SerialPort, compiled only where the OS is not Windows.
// Mono's own class never raises DataReceived, throws on ReceivedBytesThreshold and cannot
// open a pseudo-terminal, so this one opens the tty through libc with just the members the
// program calls. Line settings are kept but not applied: the tty is expected to be raw already.
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.IO.Ports
{
    public class SerialPort : IDisposable
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd { public int fd; public short events; public short revents; }

        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern int ioctl(int fd, ulong request, ref int arg);
        [DllImport("libc")] private static extern int poll(ref PollFd fds, uint nfds, int timeout);
        [DllImport("libc")] private static extern int tcflush(int fd, int queue);

        private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
        private const ulong FIONREAD = 0x541B;
        private const short POLLIN = 1, POLLOUT = 4;

        private int fd = -1;
        private Thread eventThread;
        private SerialDataReceivedEventHandler dataReceived;

        public SerialPort(string portName) { PortName = portName; ReceivedBytesThreshold = 1; }

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public Parity Parity { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public Handshake Handshake { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }
        public int ReceivedBytesThreshold { get; set; }
        public bool IsOpen { get { return fd >= 0; } }

        public static string[] GetPortNames()
        {
            List<string> names = new List<string>();
            foreach (string pattern in new[] { "ttyS*", "ttyUSB*", "ttyACM*" })
                names.AddRange(Directory.GetFiles("/dev", pattern));
            return names.ToArray();
        }

        public event SerialDataReceivedEventHandler DataReceived
        {
            add { dataReceived += value; StartEvents(); }
            remove { dataReceived -= value; }
        }

        public void Open()
        {
            if (IsOpen) throw new InvalidOperationException("Port is already open");
            int f = open(PortName, O_RDWR | O_NOCTTY | O_NONBLOCK);
            if (f < 0)
                throw new IOException(string.Format("Cannot open {0} (errno {1})", PortName, Marshal.GetLastWin32Error()));
            fd = f;
            StartEvents();
        }

        public void Close()
        {
            int f = fd;
            fd = -1;
            // The event thread closes the descriptor itself once it sees the port closed, so a
            // handler still running on it never reads from a closed descriptor.
            if (eventThread != null && eventThread.IsAlive)
                eventThread = null;
            else if (f >= 0)
                close(f);
        }

        public void Dispose() { if (IsOpen) Close(); }

        public int BytesToRead
        {
            get
            {
                int n = 0;
                if (!IsOpen || ioctl(fd, FIONREAD, ref n) < 0) return 0;
                return n;
            }
        }

        public void DiscardInBuffer() { if (IsOpen) tcflush(fd, 0); }
        public void DiscardOutBuffer() { if (IsOpen) tcflush(fd, 1); }

        public int Read(byte[] buffer, int offset, int count)
        {
            if (!IsOpen) throw new InvalidOperationException("Port is closed");
            if (!Wait(POLLIN, ReadTimeout)) throw new TimeoutException();
            byte[] tmp = new byte[count];
            int n = (int)read(fd, tmp, (IntPtr)count);
            if (n < 0) throw new IOException(string.Format("Read failed (errno {0})", Marshal.GetLastWin32Error()));
            Array.Copy(tmp, 0, buffer, offset, n);
            return n;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen) throw new InvalidOperationException("Port is closed");
            int done = 0;
            while (done < count)
            {
                if (!Wait(POLLOUT, WriteTimeout)) throw new TimeoutException();
                byte[] rest = new byte[count - done];
                Array.Copy(buffer, offset + done, rest, 0, rest.Length);
                int n = (int)write(fd, rest, (IntPtr)rest.Length);
                if (n < 0) throw new IOException(string.Format("Write failed (errno {0})", Marshal.GetLastWin32Error()));
                done += n;
            }
        }

        private bool Wait(short events, int timeout)
        {
            PollFd p = new PollFd { fd = fd, events = events };
            return poll(ref p, 1, timeout <= 0 ? -1 : timeout) > 0 && (p.revents & events) != 0;
        }

        // Raises DataReceived on its own thread whenever at least ReceivedBytesThreshold bytes
        // wait and more have come since the handler last ran.
        private void StartEvents()
        {
            if (!IsOpen || dataReceived == null || eventThread != null) return;
            int f = fd;
            eventThread = new Thread(() =>
            {
                int seen = 0;
                while (fd == f)
                {
                    int n = BytesToRead;
                    if (n >= ReceivedBytesThreshold && n != seen && dataReceived != null)
                    {
                        dataReceived(this, null);
                        seen = BytesToRead;
                    }
                    else
                    {
                        if (n < seen) seen = n;
                        Thread.Sleep(5);
                    }
                }
                close(f);
            });
            eventThread.IsBackground = true;
            eventThread.Start();
        }
    }
}
