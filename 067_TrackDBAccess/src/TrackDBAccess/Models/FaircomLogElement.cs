/*
 * One logged statement and its user. Both setters upper-case the value and leave null as null, so
 * later keyword matching ignores case.
 */
using System;

namespace TrackDBAccess.Models
{
    public class FaircomLogElement
    {
        string _user;
        string _statement;
        public string User
        {
            get { return _user; }
            set { _user = value?.ToUpper(); }
        }
        public string Statement 
        {
            get { return _statement; }
            set { _statement = value?.ToUpper(); }
        }
    }
}
