// Stand-in for the COM library IWshRuntimeLibrary (Windows Script Host Object Model), which has no
// COM server here: WshShell.CreateShortcut and IWshShortcut.Save write the shortcut's fields as a
// plain text file at the shortcut's path.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        string WorkingDirectory { get; set; }
        string Arguments { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new Shortcut(pathLink);
        }

        private class Shortcut : IWshShortcut
        {
            private readonly string path;

            public Shortcut(string path)
            {
                this.path = path;
            }

            public string TargetPath { get; set; }
            public int WindowStyle { get; set; }
            public string Description { get; set; }
            public string IconLocation { get; set; }
            public string WorkingDirectory { get; set; }
            public string Arguments { get; set; }

            public void Save()
            {
                File.WriteAllLines(path, new[] { TargetPath + Arguments, WorkingDirectory, Description, IconLocation, WindowStyle.ToString() });
            }
        }
    }
}
