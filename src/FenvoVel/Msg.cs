/*
 * A message record holding a time, a text and a MsgType, each readable and writable through a
 * property.
 */
using System;

namespace FenvoVel
{
    public class Msg
    {
        System.DateTime datetime;
        string text;
        MsgType type = MsgType.Unknown;

        public Msg()
            : this("", MsgType.Unknown)
        {

        }
        /// <summary>
        /// Stamps the message with the current local time.
        /// </summary>
        public Msg(string t, MsgType p)
            : this(System.DateTime.Now, t, p)
        {

        }
        public Msg(System.DateTime dt, string t, MsgType p)
        {
            datetime = dt;
            type = p;
            text = t;
        }
        public DateTime Datetime
        {
            get
            {
                return datetime;
            }
            set
            {
                datetime = value;
            }
        }
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        public MsgType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        /// <summary>
        /// Formats the message as the time, a tab, the text and a newline. The type is left out.
        /// </summary>
        public override string ToString()
        {
            return datetime.ToString() + "\t" + text + "\n";
        }
    }
}
