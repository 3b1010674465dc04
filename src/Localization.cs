using System.Xml;

/// <summary>
/// Texts by key in CrSettings.Language, from Localization.xml; a key with no text there gives itself.
/// </summary>
public static class Localization
{
    private static XmlDocument texts;

    public static string GetText(string key)
    {
        if(texts==null){
            texts=new XmlDocument();
            texts.Load(typeof(Localization).Assembly.GetManifestResourceStream("Localization.xml"));
        }
        string language=CrSettings.Language.ToString();
        foreach(XmlElement text in texts.DocumentElement.ChildNodes)
            if(text.GetAttribute("key")==key&&text.HasAttribute(language))return text.GetAttribute(language);
        return key;
    }
}
