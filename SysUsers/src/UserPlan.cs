/*
 * UserPlan extends Plan with a start date, an enabled flag, a read-only flag and a list of
 * advertisements.
 */
using System;
using System.Collections.Generic;

namespace SysUsers
{
    public class UserPlan : Plan
    {
        DateTime _StartDate;
        bool _Enabled;
        List<Advertising> _Advertisings = new List<Advertising>();
        /// <summary>
        /// ReadOnly is only stored, and no setter here or in Plan checks it.
        /// </summary>
        bool _ReadOnly;
        
        public DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                _StartDate = value;
            }
        }
        public Advertising[] Advertisings
        {
            get
            {
                // The getter returns a new array on each call, so writing into that array leaves
                // the plan unchanged. For the same reason, plan.Advertisings = plan.Advertisings
                // works, because the copy exists before Clear runs.
                return _Advertisings.ToArray();
            }
            set
            {
                // Clear runs before AddRange, so assigning null empties the list and then AddRange
                // throws ArgumentNullException.
                _Advertisings.Clear();
                _Advertisings.AddRange(value);
            }
        }
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }
        public bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                _ReadOnly = value;
            }
        }
    }
}
