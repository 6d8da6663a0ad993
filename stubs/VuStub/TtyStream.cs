// Stand-in for the tachograph on the K-line: the stream over the pty end it serves. It uses libc
// open/read/write because FileStream opens a tty without O_NOCTTY, so a process without a
// controlling terminal would take the pty as one and die of SIGHUP when socat goes away.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace VuStub
{
    public class TtyStream : Stream
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100, EINTR = 4;

        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int close(int fd);

        int fd;

        public TtyStream(string path)
        {
            fd = open(path, O_RDWR | O_NOCTTY);
            if (fd < 0) throw Error("open " + path);
        }

        static IOException Error(string what) => new IOException(what + ": errno " + Marshal.GetLastWin32Error());

        public override int Read(byte[] buffer, int offset, int count)
        {
            var tmp = new byte[count];
            long n;
            while ((n = (long)read(fd, tmp, (IntPtr)count)) < 0)
                if (Marshal.GetLastWin32Error() != EINTR) throw Error("read");
            Array.Copy(tmp, 0, buffer, offset, (int)n);
            return (int)n;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            var tmp = new byte[count];
            Array.Copy(buffer, offset, tmp, 0, count);
            int done = 0;
            while (done < count)
            {
                var rest = new byte[count - done];
                Array.Copy(tmp, done, rest, 0, rest.Length);
                long n = (long)write(fd, rest, (IntPtr)rest.Length);
                if (n < 0)
                {
                    if (Marshal.GetLastWin32Error() != EINTR) throw Error("write");
                    continue;
                }
                done += (int)n;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (fd >= 0) close(fd);
            fd = -1;
            base.Dispose(disposing);
        }

        public override bool CanRead => true;
        public override bool CanWrite => true;
        public override bool CanSeek => false;
        /// <summary>
        /// Flush does nothing here because Write passes every byte straight to write() and keeps no
        /// buffer, while FileStream buffers writes and pushes them out on Flush.
        /// </summary>
        public override void Flush() { }
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
