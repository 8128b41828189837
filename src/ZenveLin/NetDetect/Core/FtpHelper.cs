/*
 * Two small holders, each pairing an int with a string. ToString returns only the string, so
 * anything that displays items by ToString shows the message text.
 */
namespace ZenveLin.NetDetect.Core
{
    public class log_result
    {

        public int index;

        public string mess;

        public log_result(int index, string mess)
        {
            this.index = index;

            this.mess = mess;

        }

        public override string ToString()
        {
            return mess;
        }
    }
    public class JOBID
    {
        public int ID_index;

        public string ID_mess;

        public JOBID(int ID_index, string ID_mess)
        {
            this.ID_index = ID_index;


            this.ID_mess = ID_mess;
        }

        public override string ToString()
        {
            return ID_mess;
        }
    }
}
