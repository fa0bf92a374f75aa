/*
 * Pairs a WebRequest with an error message; both fields stay null until assigned.
 */
using System.Net;

public class RequestState
{
    public WebRequest webRequest = null;
    public string errorMessage = null;
}
