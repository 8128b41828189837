using System.IO;
using System.Threading;
using ZenveLin.NetDetect.Core;
using Xunit;

namespace NetworkCheck.Tests
{
    public class StartUpTests
    {
        [Fact]
        public void TheUpdaterIsStartedOnceADay()
        {
            string log = FileHelper.GetPath("AutoUpdate.log");
            // Both files are removed so the first call starts from nothing.
            File.Delete(log);
            File.Delete(FileHelper.GetPath("autoUpdateInfo.txt"));

            UpdateFiles.NetWorkCheckUpdate();
            // The log appears asynchronously, so poll for up to 5 s.
            for (int i = 0; i < 50 && !File.Exists(log); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Single(File.ReadAllLines(log));

            UpdateFiles.NetWorkCheckUpdate();
            // After the second call, the log must still hold one line.
            Thread.Sleep(1000);
            Assert.Single(File.ReadAllLines(log));
        }
    }
}
