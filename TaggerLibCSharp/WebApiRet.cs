namespace TaggerLibCSharp
{
    /// <summary>
    /// The answer of the web login, read from the response's JSON body.
    /// </summary>
    public class WebApiRet
    {
        /// <summary>
        /// The id of the user who logged in; 0 when no user has that name and password.
        /// </summary>
        public int idUser { get; set; }
    }
}
