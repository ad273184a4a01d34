/*
 * Writes a byte array to a newly created file in chunks as a Unity coroutine, yielding one frame
 * after each chunk. The first failure is kept in Exception, after which every Write reports false
 * through its callback without writing.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace ElbeRix.Unity.IO
{
    public class MCFileWriter : IDisposable
    {
        /// <summary>
        /// Shared by every instance and read anew for each chunk.
        /// </summary>
        public static int WriteSize = 8192;

        /// <summary>
        /// Check error
        /// </summary>
        public bool IsError
        {
            get
            {
                return Exception != null;
            }
        }

        /// <summary>
        /// LastException
        /// </summary>
        public Exception Exception
        {
            get;
            private set;
        }

        /// <summary>
        /// file writer
        /// </summary>
        private BinaryWriter m_writer;

        /// <summary>
        /// MCFileWriter constructor
        /// </summary>
        /// <param name="filePath">file path to write</param>
        public MCFileWriter(string filePath)
        {
            // File.Create truncates an existing file, and a failure here throws from the
            // constructor instead of being stored.
            m_writer = new BinaryWriter(File.Create(filePath));
            Exception = null;
        }

        ~MCFileWriter()
        {
            Close();
        }

        /// <summary>
        /// dispose object
        /// </summary>
        public void Dispose()
        {
            Close();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Close stream
        /// </summary>
        public void Close()
        {
            if (m_writer == null)
            {
                return;
            }

            try
            {
                m_writer.Close();
                // Cleared only on success, so a repeated Close returns early; if closing throws,
                // the writer stays set and the error is kept.
                m_writer = null;
            }
            catch (Exception e)
            {
                Exception = e;
            }
        }

        /// <summary>
        /// Write data in chunks with coroutine
        /// </summary>
        /// <returns>IEnumerator for coroutine</returns>
        public IEnumerator Write(byte[] data, Action<bool> callback = null)
        {
            if (m_writer == null || IsError)
            {
                if (Exception == null)
                {
                    // A closed writer has no stored error, so a plain one is recorded, keeping
                    // IsError true for later calls.
                    Exception = new Exception();
                }

                if (callback != null)
                {
                    callback(false);
                }

                yield break;
            }

            int index = 0;
            do
            {
                // For 20000 bytes with the default 8192, chunks are 8192, 8192 and 3616, one frame
                // each; empty data makes one zero-length pass and still reports true.
                int size = WriteSize;
                if (index + size > data.Length)
                {
                    size = data.Length - index;
                }

                try
                {
                    m_writer.Write(data, index, size);
                }
                catch (Exception e)
                {
                    Exception = e;
                    if (callback != null)
                    {
                        callback(false);
                    }

                    yield break;
                }

                index += size;
                yield return null;
            } while (index < data.Length);

            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
