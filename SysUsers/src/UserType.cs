/*
 * Names user kinds; the default zero value is Unknown, not Starter.
 */
namespace SysUsers
{
	public enum UserType
	{
        Unknown,
        Starter,
        Standard,
        Premium,
        Administrator,
        Manager
    }
}
