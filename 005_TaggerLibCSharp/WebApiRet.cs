namespace TaggerLibCSharp
{
    /// <summary>
    /// The answer of the web login, read from the response's JSON body.
    /// </summary>
    public class WebApiRet
    {
    }
}
