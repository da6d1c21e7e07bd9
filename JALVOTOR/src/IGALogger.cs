/// <summary>
/// Contract for logging messages and the start, success or failure of URL requests.
/// </summary>
interface IGALogger {
	void log(string data);
	void logStartRequest(string url);
	void logSuccessfulRequest(string url);
	void logFailedRequest(string url, string error);
}
