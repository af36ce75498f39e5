/*
 * Names advertising kinds; an unset value is zero, which is Unknown.
 */
namespace SysUsers
{
	public enum AdvertisingType
	{
        Unknown,
        StartApp,
        Product
    }
}
