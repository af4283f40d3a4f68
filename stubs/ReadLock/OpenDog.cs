// Stand-in for the USB dongle reader (ReadLock.dll). No dongle device exists here: it finds none,
// so Verification() is false and the dongle's serial and password block read as empty.
namespace ReadLock
{
    public class OpenDog
    {
        public OpenDog(string password)
        {
        }

        public bool Verification()
        {
            return false;
        }

        public string GetSN()
        {
            return "";
        }

        public string ReadPASS()
        {
            return "";
        }
    }
}
