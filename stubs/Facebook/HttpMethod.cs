// Stand-in for the Facebook SDK's HttpMethod: the Graph request method.
namespace Facebook
{
    public enum HttpMethod
    {
        GET,
    }
}
