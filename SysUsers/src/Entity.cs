/*
 * Entity adds nothing to BaseClass, so it carries only the inherited ID.
 */
namespace SysUsers
{
    public class Entity : BaseClass
    {
    }
}
