// Stand-in for ShareSDK's ShareContent (cn.sharesdk.unity3d): the fields of a share, kept in the order they are set.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace cn.sharesdk.unity3d
{
    /// <summary>
    /// What a share sends: text, title, links, image ...
    /// </summary>
    public class ShareContent
    {
        private List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        private void Set(string key, string value)
        {
            fields.RemoveAll(f => f.Key == key);
            fields.Add(new KeyValuePair<string, string>(key, value));
        }

        public void SetText(string text) { Set("text", text); }
        public void SetTitle(string title) { Set("title", title); }
        public void SetTitleUrl(string url) { Set("titleUrl", url); }
        public void SetSite(string site) { Set("site", site); }
        public void SetSiteUrl(string url) { Set("siteUrl", url); }
        public void SetUrl(string url) { Set("url", url); }
        public void SetComment(string comment) { Set("comment", comment); }
        public void SetUrlDescription(string description) { Set("urlDescription", description); }
        public void SetShareType(int type) { Set("shareType", type.ToString(CultureInfo.InvariantCulture)); }
        public void SetImagePath(string path) { Set("imagePath", path); }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> field in fields)
            {
                if (text.Length > 0)
                    text.Append(' ');
                text.Append(field.Key).Append("=\"").Append(field.Value).Append('"');
            }
            return text.ToString();
        }
    }
}
