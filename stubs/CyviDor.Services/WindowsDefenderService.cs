// Stand-in for the CyviDor.Services virus scan used by PDFLibraryModelHandler: it scans nothing and
// reports every file clean (a real scan throws SecurityException for malware).
namespace CyviDor.Services
{
    public class WindowsDefenderService
    {
        public void ScanFile(string path)
        {
        }
    }
}
