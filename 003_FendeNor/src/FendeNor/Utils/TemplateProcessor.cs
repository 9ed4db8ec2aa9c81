/*
 * Fills in a text template by replacing each ${Name} with the value of the public property Name on
 * the entity, which it finds by reflection.
 */
using System;
using System.Text.RegularExpressions;
using System.Reflection;

namespace FendeNor.Utils
{
	public class TemplateProcessor
	{
        /// <summary>
        /// The lazy \S+? stops at the first '}', so "${A}${B}" gives two matches. Names cannot
        /// contain whitespace.
        /// </summary>
        private static readonly string pattern = @"\${(?'property'\S+?)}";
        private readonly object entity;
        private readonly string unparsedContent;

        public TemplateProcessor(string unparsedContent, object entity)
        {
            this.entity = entity;
            this.unparsedContent = unparsedContent;
        }

        public string Parse()
        {
            return Regex.Replace(unparsedContent, pattern, new MatchEvaluator(RegexMatchEvaluation), RegexOptions.ExplicitCapture);
        }

        private string RegexMatchEvaluation(Match match)
        {
            string matchValue = match.Groups["property"].Value;
            PropertyInfo propInfo = entity.GetType().GetProperty(matchValue);
            // An unknown name leaves the placeholder text unchanged, and a null value becomes an
            // empty string.
            if (propInfo == null)
                return match.Value;
		
            object contentValue = propInfo.GetValue(entity, null);
            if (contentValue != null)
                return contentValue.ToString();
            else
                return "";
        }
    }
}
