/*
 * Lets code read or replace the Response on any response type that implements it.
 */
namespace Brivino.TriPos.Api.Express
{
    public interface IExpressResponse
    {
        Response Response { get; set; }
    }
}
