/*
 * A marathon is a named, dated run through questions, each stored by id with its answers as bytes.
 * MarathonList gathers marathons, and each constructor starts its list empty.
 */
using System.Collections.Generic;

namespace Teacher.module.models
{
    public class MarathonQuestion
    {
        public MarathonQuestion()
        {
            answers = new List<byte>();
        }
        /// <summary>
        /// The question is referred to by id, not held itself.
        /// </summary>
        public string id;
        public List<byte> answers;
    }

    public class Marathon
    {
        public Marathon()
        {
            questions = new List<MarathonQuestion>();
        }
        public List<MarathonQuestion> questions;
        public long dateCreated;
        string name_;
        public string name
        {
            get
            {
                return name_;
            }
            set
            {
                name_ = value;
            }
        }
    }

    public class MarathonList
    {
        public MarathonList()
        {
            list = new List<Marathon>();
        }
        public List<Marathon> list;
    }
}
