/*
 * Edit state flag: None is the zero default, InEdition marks editing.
 */
namespace Bite.FrameworkMVP.CRUD
{
    public enum CRUDState
    {
        None = 0,
        InEdition = 1
    }
}
