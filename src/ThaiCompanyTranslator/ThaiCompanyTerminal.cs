/*
 * Translates terminal screen text into Thai using plain substring replacements and regex templates
 * loaded from two JSON files next to the plugin assembly. The constructor fills both tables, and
 * every other method reads them. translate looks for a placeholder token in the node's unprocessed
 * template to pick one screen-specific section; if none is found, it runs the general sections and
 * then, for long text, the detail sections. Each section method walks one language-and-section map
 * and rewrites the text through its ref parameter. The detail methods report whether they left the
 * text untouched, and translate uses that to stop after the first one that changes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace ThaiCompanyTranslator
{
    class ThaiCompanyTerminal
    {
        /// <summary>
        /// Language code, then section name, then source text mapped to replacement text;
        /// translateLang selects the first level.
        /// </summary>
        private Dictionary<string, Dictionary<string, Dictionary<string, string>>> translateDict;
        /// <summary>
        /// Each entry needs a "pattern" key holding a regex and one key per language holding a
        /// string.Format template; if either key is missing, the indexer in translateMisc throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string>[] translatePatternArr;
        private string translateFile = "ThaiCompanyMapping.json";
        private string translatePatternFile = "ThaiCompanyMessagePattern.json";
        private string translateLang = "th";

        public ThaiCompanyTerminal()
        {
            // Both files are looked up in the directory of the loaded assembly; File.ReadAllText
            // throws if either one is missing, so construction fails.
            string pluginPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string translatePath = Path.Combine(pluginPath, translateFile);
            string translatePatternPath = Path.Combine(pluginPath, translatePatternFile);
            string translateMapping = File.ReadAllText(translatePath);
            string translatePattern = File.ReadAllText(translatePatternPath);
            translateDict = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, Dictionary<string, string>>>>(translateMapping);
            translatePatternArr = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(translatePattern);
        }

        /// <summary>
        /// Returns the same string it writes back through modifiedDisplayText; node is only read.
        /// </summary>
        public string translate(ref string modifiedDisplayText, ref TerminalNode node)
        {
            // The checks run on the node's template, where tokens such as [currentDay] are still
            // literal, rather than on the already-filled text that gets translated.
            string raw = node.displayText;
            // The first token found wins, and each branch applies one section and returns, so a
            // template holding several tokens is handled only by the earliest one in this order.
            if (raw.Contains("[currentDay]"))
            {
                this.translateWelcome(ref modifiedDisplayText);
                return modifiedDisplayText;
            }
            if (raw.Contains("[numberOfItemsOnRoute]"))
            {
                this.translateMenu(ref modifiedDisplayText);
                return modifiedDisplayText;
            }
            if (raw.Contains("[planetTime]"))
            {
                this.translateCommandMoons(ref modifiedDisplayText);
                return modifiedDisplayText;
            }
            if (raw.Contains("[unlockablesSelectionList]"))
            {
                this.translateCommandStore(ref modifiedDisplayText);
                return modifiedDisplayText;
            }
            if (raw.Contains("[currentScannedEnemiesList]"))
            {
                this.translateCommandBestiary(ref modifiedDisplayText);
                return modifiedDisplayText;
            }
            if (raw.Contains("[storedUnlockablesList]"))
            {
                this.translateCommandStorage(ref modifiedDisplayText);
                return modifiedDisplayText;
            }
            if (raw.Contains("[currentUnlockedLogsList]"))
            {
                this.translateCommandSigurd(ref modifiedDisplayText);
                return modifiedDisplayText;
            }
            // Screens with no recognized token get the general sections in this order:
            // otherCommands, then misc plus the regex patterns, then storeDetails.
            this.translateCommandOther(ref modifiedDisplayText);
            this.translateMisc(ref modifiedDisplayText);
            this.translateDetailStore(ref modifiedDisplayText);
            // Only text longer than 180 characters tries the detail sections. Each returns true
            // when it changed nothing, so the chain stops at the first one that alters the text:
            // if moonDetails replaces anything, bestiaryDetails and sigurdDetails are skipped.
            if (modifiedDisplayText.Length > 180)
            {
                if (!this.translateDetailMoons(ref modifiedDisplayText)) return modifiedDisplayText;
                if (!this.translateDetailBestiary(ref modifiedDisplayText)) return modifiedDisplayText;
                if (!this.translateDetailSigurd(ref modifiedDisplayText)) return modifiedDisplayText;
            }

            return modifiedDisplayText;
        }

        public void translateWelcome(ref string raw)
        {
            // If the language or the section is absent, the text is left as is. Replacements run
            // in the order the map enumerates, so a later key can match text produced by an
            // earlier value; the other section methods work the same way over their own section.
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("welcome", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    // string.Replace compares ordinally, is case-sensitive and replaces every
                    // occurrence of the key.
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
        }
        public void translateMenu(ref string raw)
        {
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("menu", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
        }
        public void translateCommandMoons(ref string raw)
        {
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("moonCommands", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
        }

        public void translateCommandStore(ref string raw)
        {
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("storeCommands", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
        }

        public void translateCommandBestiary(ref string raw)
        {
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("bestiaryCommands", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
        }
        public void translateCommandStorage(ref string raw)
        {
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("storageCommands", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
        }
        public void translateCommandOther(ref string raw)
        {
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("otherCommands", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
        }
        public void translateCommandSigurd(ref string raw)
        {
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("sigurdCommands", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
        }

        public bool translateDetailMoons(ref string raw)
        {
            // This snapshot is compared afterwards, so the method returns true when the text is
            // unchanged, including when the section is missing.
            string rawtmp = raw;
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("moonDetails", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
            return raw == rawtmp;
        }
        public void translateDetailStore(ref string raw)
        {
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("storeDetails", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
        }
        /// <summary>
        /// Gives the same unchanged-means-true result as translateDetailMoons, over the
        /// bestiaryDetails section.
        /// </summary>
        public bool translateDetailBestiary(ref string raw)
        {
            string rawtmp = raw;
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("bestiaryDetails", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
            return raw == rawtmp;
        }
        /// <summary>
        /// Gives the same unchanged-means-true result, over the sigurdDetails section.
        /// </summary>
        public bool translateDetailSigurd(ref string raw)
        {
            string rawtmp = raw;
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("sigurdDetails", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
            return raw == rawtmp;
        }

        public void translateMisc(ref string raw)
        {
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("misc", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }

            // Patterns run in array order after the misc replacements, so they match text that is
            // already partly translated, and each one sees the output of the one before it.
            foreach (var pattern in this.translatePatternArr)
            {
                // A Regex is built for each pattern on every call.
                Regex regex = new Regex(pattern["pattern"]);
                // Each match is rewritten from its own captures.
                raw = regex.Replace(raw, match =>
                {
                    // Groups.Count includes group 0, the whole match, so capture i goes into
                    // items[i-1] and the last slot stays null, which string.Format renders as
                    // empty. For a pattern with two groups, Count is 3, {0} and {1} get the
                    // captures, and items[2] is unused.
                    string[] items = new string[match.Groups.Count];
                    for (int i = 1; i < match.Groups.Count; i++)
                    {
                        string itemName = match.Groups[i].Value;
                        // Each captured name is passed through the moonCommands map before it is
                        // placed into the template.
                        items[i - 1] = translateItemName(ref itemName);
                    }

                    // Worked example: with pattern "to (\w+)", template "T {0}" and a moonCommands
                    // entry mapping "Foo" to "Bar", the match "to Foo" becomes "T Bar".
                    var template = pattern[this.translateLang];
                    // The formatted template is expanded as a regex replacement string, so any "$"
                    // in it is read as a group reference.
                    return match.Result(string.Format(template, items));
                });

            }
        }

        /// <summary>
        /// Only names listed in the moonCommands section are translated, and other captures pass
        /// through unchanged. The ref argument is a local copy of the capture, so rewriting it does
        /// not alter the match.
        /// </summary>
        private string translateItemName(ref string raw)
        {
            if (this.translateDict.TryGetValue(this.translateLang, out var translateLanguage) &&
                translateLanguage.TryGetValue("moonCommands", out var translateMapping))
            {
                foreach (KeyValuePair<string, string> kvp in translateMapping)
                {
                    raw = raw.Replace(kvp.Key, kvp.Value);
                }
            }
            return raw;
        }
    }
}
