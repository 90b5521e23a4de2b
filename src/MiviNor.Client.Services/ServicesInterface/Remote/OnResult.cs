using System;

namespace MiviNor.Client.ServicesInterface.Remote
{
    /// <summary>Reports the end of an asynchronous call: the exception, or null on success.</summary>
    public delegate void OnResult(Exception ex);

    /// <summary>Reports the result of an asynchronous call, or the exception that ended it.</summary>
    public delegate void OnResult<T>(T result, Exception ex);

    /// <summary>Like <see cref="OnResult{T}"/>, with the cache context of a cached HTTP GET.</summary>
    public delegate void OnCachableResult<T>(T result, ICachedHttpGetContext cacheContext, Exception ex);

    /// <summary>Called with each HTTP request just before it is sent.</summary>
    public delegate void OnPreSendHttpWebRequestCb(System.Net.IHttpWebRequest request);

    /// <summary>Called with each web client request just before it is sent.</summary>
    public delegate void OnPreSendWebClientRequestCb(System.Net.IHttpWebRequest webClient);
}
