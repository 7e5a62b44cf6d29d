// Replaces the NHunspell spell engine used by the validation: one Hunspell dictionary per language
// code (an .aff/.dic pair, e.g. Debian's hunspell-en-us in /usr/share/hunspell), checked through the
// WeCantSpell.Hunspell package, plus the words added at run time.
using System;
using System.Collections.Generic;
using WeCantSpell.Hunspell;

namespace NHunspell
{
    /// <summary>The dictionary files of one language.</summary>
    public class LanguageConfig
    {
        public string LanguageCode { get; set; }
        public string HunspellAffFile { get; set; }
        public string HunspellDictFile { get; set; }
    }

    /// <summary>The spell checker of one language.</summary>
    public class SpellFactory
    {
        private readonly WordList _words;
        private readonly object _lock = new object();

        internal SpellFactory(LanguageConfig config)
        {
            _words = WordList.CreateFromFiles(config.HunspellDictFile, config.HunspellAffFile);
        }

        /// <summary>True when the word is spelled correctly.</summary>
        public bool Spell(string word)
        {
            lock (_lock)
                return _words.Check(word);
        }

        /// <summary>Adds a word to the dictionary for this run.</summary>
        public bool Add(string word)
        {
            if (string.IsNullOrEmpty(word))
                return false;
            lock (_lock)
                return _words.Add(word);
        }
    }

    public class SpellEngine
    {
        private readonly Dictionary<string, SpellFactory> _languages = new Dictionary<string, SpellFactory>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Loads the language's dictionary; a later config for the same code replaces it.</summary>
        public void AddLanguage(LanguageConfig config)
        {
            _languages[config.LanguageCode] = new SpellFactory(config);
        }

        /// <summary>The checker of a language added before; throws for an unknown code.</summary>
        public SpellFactory this[string language] => _languages[language];
    }
}
