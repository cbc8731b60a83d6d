/*
 * Contract whose AddCachedReference returns an int key that the URL builders and
 * RemoveCachedReference then take; WriteHTMLData answers an HttpListener request and response
 * pair.
 */
using System.Net;

namespace Rallato.Questionnaire.HTTP
{
    public interface IHTTPRequestHandler
    {
		#region Methods (6) 

		// Public Methods (6) 

        int AddCachedReference(object obj);

		string BuildAdminHTMLUrl(int cachedKey);
		string BuildHTMLUrl(int cachedKey, bool isBlank, bool readOnly, string overrideStyle = null);
		string BuildPDFUrl( int cachedKey );
        bool RemoveCachedReference(int cacheKey);
		bool WriteHTMLData( HttpListenerRequest request, HttpListenerResponse response );
		#endregion Methods

    }
}
