/*
 * Loads an XML language file and returns the inner text of the Text elements under the Page and
 * Section that match the given IDs and language. Backslashes in the path are first turned into the
 * platform separator.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace pRoMiSeLanguage
{
    public class Language_Data
    {
        public string Lang;
    }

    public class pRoMiSeLanguage
    {
        public static List<Language_Data> ListLangInfo(int pageId, int sectionId, int itemId, int langId, string filePath)
        {
            XmlDocument document = new XmlDocument();
            document.Load(filePath.Replace('\\', Path.DirectorySeparatorChar));
            List<Language_Data> texts = new List<Language_Data>();
            // An itemId of -1 returns every Text, while any other value is an XPath position, so 1
            // picks the first. No match gives an empty list.
            foreach (XmlNode node in document.SelectNodes("/Language/Page[@ID=" + pageId + "]/Section[@ID=" + sectionId + " and @Lang=" + langId + "]/Text" + (itemId == -1 ? "" : "[" + itemId + "]")))
            {
                Language_Data text = new Language_Data();
                text.Lang = node.InnerText;
                texts.Add(text);
            }
            return texts;
        }
    }
}
