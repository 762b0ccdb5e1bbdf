// Stands in for the shared memory of the native helper service (Qualeno.HelperFacade): a named memory-mapped file of
// count slots, each holding a string of up to length - 1 characters.
using System;
using System.IO.MemoryMappedFiles;

namespace Qualeno.HelperFacade
{
    internal class ShareStorage : IShareStorage, IShareStorageReader, IShareStorageWriter, IDisposable
    {
        #region Fields
        private readonly MemoryMappedFile m_File;
        private readonly MemoryMappedViewAccessor m_View;
        private readonly int m_Length;
        #endregion

        #region Constructor
        internal ShareStorage(string name, uint length, int count)
        {
            m_Length = (int)length;
            m_File = MemoryMappedFile.CreateOrOpen(name, (long)length * count * sizeof(char));
            m_View = m_File.CreateViewAccessor();
        }
        #endregion

        #region IShareStorage Members
        public IShareStorageReader Reader
        {
            get { return this; }
        }

        public IShareStorageWriter Writer
        {
            get { return this; }
        }
        #endregion

        #region Methods
        public string ReadData(int index)
        {
            char[] text = new char[m_Length];
            m_View.ReadArray(index * m_Length * sizeof(char), text, 0, m_Length);
            int end = Array.IndexOf(text, '\0');
            return new string(text, 0, end < 0 ? m_Length : end);
        }

        public void WriteData(int index, string value)
        {
            char[] text = new char[m_Length];
            string kept = value.Length < m_Length ? value : value.Substring(0, m_Length - 1);
            kept.CopyTo(0, text, 0, kept.Length);
            m_View.WriteArray(index * m_Length * sizeof(char), text, 0, m_Length);
        }

        public void Dispose()
        {
            m_View.Dispose();
            m_File.Dispose();
        }
        #endregion
    }
}
