/*
 * Pairs one text with its language; TextToSpeech holds one pair as its main paragraph and others
 * as translations, and the text is stored as given.
 */
using System.Runtime.Serialization;

namespace RalsaZa
{
    [System.Serializable]
    [DataContract]
    public class TTSParagraph
    {
        private string _Text;
        [DataMember]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        private TextToSpeechLanguage _Language;
        [DataMember]
        public TextToSpeechLanguage Language
        {
            get { return _Language; }
            set { _Language = value; }
        }
    }
}
