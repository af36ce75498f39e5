/*
 * Holds a user's login name, password and enabled flag as plain settable properties with no checks
 * of their own.
 */
namespace SysUsers
{
    /// <summary>
    /// The login of a user.
    /// </summary>
    public class Credentials
    {
        string _UserName;
        /// <summary>
        /// Holds whatever the caller assigns; Users sends only its MD5 hex when inserting or
        /// modifying a user.
        /// </summary>
        string _Password;
        bool _Enabled;

        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
            }
        }
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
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
    }
}
