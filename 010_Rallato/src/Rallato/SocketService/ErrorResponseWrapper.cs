/*
 * Shape of the JSON error body sent by the socket. HSWebSocket reads statusCode and the errors
 * list, whose info entries carry a code and a description.
 */
using System.Collections.Generic;

namespace Rallato.SocketService;

public class ErrorResponseWrapper
{
    public string? meta { get;set; }
    public string? data { get;set; }
    public int statusCode { get;set; }
    public List<info>? errors { get;set; }
    public List<info>? warnings { get;set; }
}

public class info
{
    public string? code { get;set; }
    public string? title { get;set; }
    public string? description { get;set; }
    public string? source { get;set; }
}
