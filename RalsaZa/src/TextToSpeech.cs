/*
 * Extends ARObject with a main paragraph, translated paragraphs, a list of available languages,
 * triggers, an avatar string and a voice gender. Only the language list has a helper method; every
 * other member is replaced through its setter.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [System.Serializable]
    [DataContract]
    public class TextToSpeech: ARObject
    {
        private TTSParagraph _Paragraph = new TTSParagraph();
        [DataMember]
        public TTSParagraph Paragraph
        {
            get { return _Paragraph; }
            set { _Paragraph = value; }
        }


        private TextToSpeechLanguage[] _AvailableLanguages = new TextToSpeechLanguage[] { };
        [DataMember]
        public TextToSpeechLanguage[] AvailableLanguages
        {
            get { return _AvailableLanguages; }
            set { _AvailableLanguages = value; }
        }

        /// <summary>
        /// Copies the current languages into a list, appends the new one and swaps in a new array,
        /// so [A, B] plus C gives [A, B, C]. Duplicates are kept, a caller holding the old array
        /// does not see the addition, and a null array makes the Length read throw.
        /// </summary>
        public void AddAvailableLanguage(TextToSpeechLanguage language)
        {
            List<TextToSpeechLanguage> temp = new List<TextToSpeechLanguage>();
            for (int i = 0; i < _AvailableLanguages.Length; i++) temp.Add(AvailableLanguages[i]);

            temp.Add(language);

            _AvailableLanguages = temp.ToArray();
        }

        private TTSParagraph[] _Translations = new TTSParagraph[] { };
        [DataMember]
        public TTSParagraph[] Translations
        {
            get { return _Translations; }
            set { _Translations = value; }
        }

        /// <summary>
        /// Triggers starts empty; nothing here sorts the triggers by Position.
        /// </summary>
        private Trigger[] _Triggers = new Trigger[] { };

		[DataMember]
		public Trigger[] Triggers
		{
			get {return _Triggers;}
			set {_Triggers = value;}
		}

        private string _Avatar;
        [DataMember]
        public string Avatar
        {
            get { return _Avatar; }
            set { _Avatar = value; }
        }

        private TTSVoiceGender _VoiceGender;
        [DataMember]
        public TTSVoiceGender VoiceGender
        {
            get { return _VoiceGender; }
            set { _VoiceGender = value; }
        }
    }
}
