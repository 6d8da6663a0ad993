using System;
using Work_INI;

namespace Workshop
{
    /// <summary>
    /// Program settings read from Settings.ini: the workshop's details and the port to the
    /// tachograph (K-line directly, or through the Garlavik adapter when UseGarlavik is set).
    /// </summary>
    public class cSettings
    {
        public string PortName;
        public int BitRate;
        public bool UseGarlavik;

        public string WorkshopNumberInList;
        public string WorkshopName;
        public string WorkshopStreet;
        public string WorkshopCity;
        public string WorkshopPost;

        public cSettings(string fileName)
        {
            IniFile ini = new IniFile(fileName);

            PortName = ini.Read("Port", "PortName", "COM1");
            BitRate = Convert.ToInt32(ini.Read("Port", "BitRate", "10400"));
            UseGarlavik = ini.Read("Port", "UseGarlavik", "0") == "1";

            WorkshopNumberInList = ini.Read("Workshop", "WorkshopNumberInList");
            WorkshopName = ini.Read("Workshop", "WorkshopName");
            WorkshopStreet = ini.Read("Workshop", "WorkshopStreet");
            WorkshopCity = ini.Read("Workshop", "WorkshopCity");
            WorkshopPost = ini.Read("Workshop", "WorkshopPost");
        }
    }
}
