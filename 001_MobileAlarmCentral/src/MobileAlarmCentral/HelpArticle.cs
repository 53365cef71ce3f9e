/*
 * Models a help article and a named list that groups such articles.
 */
using System.Collections.Generic;

namespace MobileAlarmCentral
{

    public class HelpArticle
    {
        public string Category{ get; set; }
        public string Title{ get; set; }
        public List<string> Metadata{ get; set; }
        public string HtmlPage{ get; set; }
    }

    public class HelpArticleGroup : List<HelpArticle>
    {
        public string Name { get; private set; }

        /// <summary>
        /// The base constructor copies the given articles into this list; passing a null list
        /// throws.
        /// </summary>
        public HelpArticleGroup(string name, List<HelpArticle> helpArticles) : base(helpArticles)
        {
            Name = name;
        }
    }
}
