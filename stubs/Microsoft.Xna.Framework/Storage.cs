// Stand-in for Microsoft XNA Framework 3.1 on the Xbox 360, namespace Microsoft.Xna.Framework.Storage:
// the console's storage device is a folder, by default SavedGames in the user's home; a container
// is a real folder in it, so what the game saves are real files. Once disposed, a container has no path.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        /// <summary>Where the device keeps its containers; tests point it at a folder of their own.</summary>
        public static string Folder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SavedGames");

        internal StorageDevice()
        {
        }

        public bool IsConnected
        {
            // Always true here, while XNA gives false once the device has been removed.
            get { return true; }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Directory.CreateDirectory(System.IO.Path.Combine(Folder, titleName)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        readonly string path;
        bool disposed;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get
            {
                if (disposed)
                    throw new ObjectDisposedException("StorageContainer");
                return path;
            }
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
