/*
 * Posts one form-encoded body through a shared HttpClient and reports back only by callback, since
 * Post is async void and cannot be awaited. An exception while sending or reading goes to error
 * with its message, and a non-2xx reply gives error text such as "404 Not Found".
 */
using System;
using System.Net.Http;
using System.Text;

/// <summary>
/// 网络请求工具
/// </summary>
public class HttpTool
{
    public static readonly HttpTool Instance = new HttpTool();

    private readonly HttpClient _client = new HttpClient();

    /// <summary>
    /// 异步表单POST到 url/interfaceName。2xx的回复文本交给success，其他回复或无回复的错误交给error。
    /// </summary>
    public async void Post(string url, string interfaceName, string param, Action<string> error, Action<string> success)
    {
        HttpResponseMessage response;
        string text;
        try
        {
            response = await _client.PostAsync(url + "/" + interfaceName, new StringContent(param, Encoding.UTF8, "application/x-www-form-urlencoded"));
            text = await response.Content.ReadAsStringAsync();
        }
        catch (Exception e)
        {
            error(e.Message);
            return;
        }

        if (response.IsSuccessStatusCode)
        {
            success(text);
        }
        else
        {
            error((int)response.StatusCode + " " + response.ReasonPhrase);
        }
    }
}
