/*
 * Exposes one lazily created HttpClient, shared by every instance, through Client.
 */
using System;
using System.Net.Http;

namespace Rallato.HttpBase;

public class HttpBase
{
    protected HttpClient Client => HttpClient.Value;

    private static readonly Lazy<HttpClient> HttpClient = new(() => new HttpClient());
}
