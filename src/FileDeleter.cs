/*
 * Tries to remove one file and swallows every failure along the way. It clears attributes such as
 * read-only, and when asked it overwrites the full length with zeros through a stream that
 * tolerates other open handles. It then calls File.Delete. No exception escapes, so a caller
 * learns the outcome only by checking whether the file still exists.
 */
using System;
using System.IO;

namespace MK.Tools.ForceDel
{
    /// <summary>
    /// Deletes a file that File.Delete could not remove,
    /// overwriting its data with zeros first when asked to shred it.
    /// </summary>
    public class FileDeleter
    {
        public void Delete(string file)
        {
            Delete(file, false);
        }

        public void Delete(string file, bool shred)
        {
            try
            {
                // File.Delete refuses a read-only file, so the attributes are reset first.
                File.SetAttributes(file, FileAttributes.Normal);
            }
            catch { }
            if (shred == true)
            {
                try
                {
                    using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                    {
                        byte[] zeros = new byte[65536];
                        long left = stream.Length;
                        while (left > 0)
                        {
                            // For a 150000-byte file the loop writes 65536, 65536 and then 18928
                            // bytes.
                            int count = (int)Math.Min(left, zeros.Length);
                            stream.Write(zeros, 0, count);
                            left -= count;
                        }
                        // Flush(true) also asks the OS to write its buffers to disk, not only the
                        // stream's.
                        stream.Flush(true);
                    }
                }
                catch { }
            }
            try
            {
                File.Delete(file);
            }
            catch { }
        }
    }
}
