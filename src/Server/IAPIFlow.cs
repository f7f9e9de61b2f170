/*
 * Two hooks, before and after, each taking JSON content and returning a bool.
 */
namespace Server
{
    using LitJson;
    public interface IAPIFlow
    {
        bool before(JsonData content);
        bool after(JsonData content);
    }
}
