/*
 * User groups credentials, person details, a type, a plan, a company and a referrer. Unlike the
 * other records, it does not derive from BaseClass, so it has no ID of its own.
 */
using System;

namespace SysUsers
{
    public class User
    {
        /// <summary>
        /// Credentials starts as null, while Person and Plan below are created when the User is, so
        /// a new User's Person and Plan can be filled in directly until a caller assigns null to
        /// them.
        /// </summary>
        Credentials _Credentials;
        Person _Person = new Person();
        UserType _Type;
        /// <summary>
        /// Plan holds a UserPlan object, not a plan ID, so assigning the same UserPlan to two users
        /// makes them share it.
        /// </summary>
        UserPlan _Plan = new UserPlan();
        string _Company;
        string _Referrer;

        public Credentials Credentials
        {
            get
            {
                return _Credentials;
            }
            set
            {
                _Credentials = value;
            }
        }
        public Person Person
        {
            get
            {
                return _Person;
            }
            set
            {
                _Person = value;
            }
        }
        public UserType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        public UserPlan Plan
        {
            get
            {
                return _Plan;
            }
            set
            {
                _Plan = value;
            }
        }
        public string Company
        {
            get
            {
                return _Company;
            }
            set
            {
                _Company = value;
            }
        }
        public string Referrer
        {
            get
            {
                return _Referrer;
            }
            set
            {
                _Referrer = value;
            }
        }
    }
}
