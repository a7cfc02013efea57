/*
 * Shapes a licence reply: a success flag, plus data with a status and an activation count kept as
 * text.
 */
namespace teacher.module.Models
{
    public class LicenseData
    {
        public string timesActivated;
        public string status;

        /// <summary>
        /// Reads the count as an int and gives 0 for null, empty or unparsable text such as "abc".
        /// </summary>
        public int timesActivatedInt
        {
            get
            {
                if (!string.IsNullOrEmpty(timesActivated))
                {
                    int newInt;
                    if (!int.TryParse(timesActivated, out newInt))                       
                        return 0;
                    else return newInt;
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    public class License
    {
        public bool success;
        public LicenseData data;
    }
}
