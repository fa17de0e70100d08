/*
 * Test FileDeleter on a temporary file that stays open for reading with delete sharing while it is
 * deleted. The deleted file's data stays readable through that handle, which shows whether
 * shredding zeroed it. The second test checks that an immutable file survives without an
 * exception.
 */
using System.IO;
using System.Linq;
using MK.Tools.ForceDel;
using Xunit;

namespace PowerDelete.Tests
{
    public class FileDeleterTests
    {
        private static byte[] DeleteAndReadThrough(string file, bool shred)
        {
            File.WriteAllText(file, "secret content");
            // FileShare.Delete lets the delete go through while this handle stays open.
            using (FileStream handle = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                new FileDeleter().Delete(file, shred);
                Assert.False(File.Exists(file));
                // The handle still reports the 14 bytes of "secret content" after the name is
                // gone.
                byte[] data = new byte[handle.Length];
                handle.Read(data, 0, data.Length);
                return data;
            }
        }

        [Fact]
        public void ShredOverwritesWithZerosBeforeDeletingAndPlainDeleteDoesNot()
        {
            string file = Path.GetTempFileName();
            // The same path is reused: the first call deletes it, and the second call's
            // WriteAllText creates it again.
            Assert.True(DeleteAndReadThrough(file, true).All(b => b == 0));
            Assert.Equal("secret content", System.Text.Encoding.ASCII.GetString(DeleteAndReadThrough(file, false)));
        }

        [Fact]
        public void AFileThatCannotBeDeletedStaysWithoutAnException()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "stays");
            // With the file immutable, both the zero overwrite and File.Delete fail and are
            // swallowed, so the content is unchanged.
            Gui.Chattr("+i", file);
            try
            {
                new FileDeleter().Delete(file, true);
                Assert.Equal("stays", File.ReadAllText(file));
            }
            finally
            {
                Gui.Chattr("-i", file);
                // Runs only after the flag is cleared, so the temporary file can be removed.
                File.Delete(file);
            }
        }
    }
}
