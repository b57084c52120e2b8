/// <summary>
/// An ad banner's config from the server: where its image is.
/// </summary>
public class AdModelConfig
{
    public string url;
}
