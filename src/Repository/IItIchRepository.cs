/*
 * Contract with no members yet, registered for constructor injection.
 */
namespace torteRio.Src.Repository
{
    public interface IItIchRepository
    {
    }
}
