using System;
using System.IO;

namespace MiviNor.Common.Core.Serialization
{
    /// <summary>
    /// A seekable read/write stream kept in memory. When a temp directory is given and the data
    /// grows past maxMemoryLength, it moves to a temp file there, deleted when the stream is
    /// disposed.
    /// </summary>
    public class SeekableTempStream : Stream
    {
        private readonly string _tempDirIfLargeOpt;
        private readonly long _maxMemoryLength;
        private Stream _store;

        public SeekableTempStream(string tempDirIfLargeOpt, long expectedLength, long maxMemoryLength)
        {
            _tempDirIfLargeOpt = tempDirIfLargeOpt;
            _maxMemoryLength = maxMemoryLength;
            _store = new MemoryStream((int)Math.Max(0, Math.Min(expectedLength, Math.Min(maxMemoryLength, int.MaxValue))));
        }

        public void CopyFrom(Stream source)
        {
            source.CopyTo(this);
        }

        /// <summary>
        /// The backing buffer while the data is in memory (it may be longer than Length), else null.
        /// </summary>
        public byte[] GetBufferIfMemoryStream()
        {
            return (_store as MemoryStream)?.GetBuffer();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (_tempDirIfLargeOpt != null && _store is MemoryStream && _store.Position + count > _maxMemoryLength)
            {
                var file = new FileStream(Path.Combine(_tempDirIfLargeOpt, Path.GetRandomFileName()), FileMode.CreateNew,
                    FileAccess.ReadWrite, FileShare.None, 81920, FileOptions.DeleteOnClose);
                var position = _store.Position;
                _store.Position = 0;
                _store.CopyTo(file);
                file.Position = position;
                _store.Dispose();
                _store = file;
            }
            _store.Write(buffer, offset, count);
        }

        public override int Read(byte[] buffer, int offset, int count) => _store.Read(buffer, offset, count);
        public override long Seek(long offset, SeekOrigin origin) => _store.Seek(offset, origin);
        public override void SetLength(long value) => _store.SetLength(value);
        public override void Flush() => _store.Flush();
        public override bool CanRead => true;
        public override bool CanSeek => true;
        public override bool CanWrite => true;
        public override long Length => _store.Length;

        public override long Position
        {
            get { return _store.Position; }
            set { _store.Position = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _store.Dispose();
            base.Dispose(disposing);
        }
    }
}
