/*
 * Holds one room name with its area category and concession, as three settable strings set
 * together by the constructor.
 */
namespace DorriVel.Model.Rules
{
    public class AutoFillClass
    {
        public string RoomName { get; set; }
        public string GfaType { get; set; }
        public string ConcessionType { get; set; }

        public AutoFillClass(string roomName, string gfaType, string concessionType)
        {
            RoomName = roomName;
            GfaType = gfaType;
            ConcessionType = concessionType;
        }
    }
}
