// Stand-in for the Unity engine's web requests (it can't run here): a real GET, done before SendWebRequest returns.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Http;

namespace UnityEngine.Networking;

public class UnityWebRequest : IDisposable
{
    private static readonly HttpClient s_http = new HttpClient();

    private readonly string m_url;

    public UnityWebRequest(string url)
    {
        m_url = url;
    }

    public DownloadHandler downloadHandler { get; set; }
    public bool isNetworkError { get; private set; }
    public bool isHttpError { get; private set; }

    // file:// is read from disk, http(s) fetched; an error status sets isHttpError and keeps its body, any other
    // failure sets isNetworkError, never throws.
    public AsyncOperation SendWebRequest()
    {
        try
        {
            Uri uri = new Uri(m_url);
            byte[] data;
            if (uri.IsFile)
            {
                data = File.ReadAllBytes(uri.LocalPath);
            }
            else
            {
                using HttpResponseMessage response = s_http.GetAsync(uri).GetAwaiter().GetResult();
                isHttpError = (int)response.StatusCode >= 400;
                data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            }
            if (downloadHandler != null)
            {
                downloadHandler.data = data;
            }
        }
        catch (Exception)
        {
            isNetworkError = true;
        }
        return new AsyncOperation { isDone = true };
    }

    // Releases the handler's downloaded bytes.
    public void Dispose()
    {
        if (downloadHandler != null)
        {
            downloadHandler.data = null;
        }
    }
}

public class DownloadHandler
{
    public byte[] data { get; internal set; }
}

public class DownloadHandlerTexture : DownloadHandler
{
    private Texture2D m_texture;

    public DownloadHandlerTexture(bool readable)
    {
        // No pixels are kept here, so readable changes nothing.
    }

    // The downloaded bytes as a texture: a PNG's size from its IHDR header, anything else 0 x 0.
    public Texture2D texture
    {
        get
        {
            if (m_texture == null && data != null)
            {
                bool png = data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G'
                    && data[12] == 'I' && data[13] == 'H' && data[14] == 'D' && data[15] == 'R';
                m_texture = png
                    ? new Texture2D(BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20)))
                    : new Texture2D(0, 0);
            }
            return m_texture;
        }
    }
}
