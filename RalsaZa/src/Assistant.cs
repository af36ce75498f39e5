/*
 * Holds the settings of an assistant shown as an AR object: its identifiers, avatar,
 * welcome-message flag, text-to-speech voice gender and pitch, the chosen language and the list of
 * languages it offers. Most members are plain properties; AddAvailableLanguage is the one method,
 * and it grows the language array by rebuilding it.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace RalsaZa
{
    [Serializable]
    [DataContract()]
    public class Assistant : ARObject
    {
        //Fields
        private string _AssistantID;
        private string _SessionID;
        private string _Avatar;
        private bool _WelcomeMessage;
        private TTSVoiceGender _VoiceGender;
        private float _VoicePitch;

        /// <summary>
        /// Set explicitly to Unknown for objects built with new; data contract deserialization
        /// skips field initializers, so a stream without Language leaves the enum's zero value.
        /// </summary>
        private TextToSpeechLanguage _Language = TextToSpeechLanguage.Unknown;
        private TextToSpeechLanguage[] _AvailableLanguages = new TextToSpeechLanguage[] { };

        /// <summary>
        /// Copies the current languages into a list, appends the new one and stores a fresh array,
        /// so an array of two becomes a new array of three with the added language last. Duplicates
        /// are not checked, each call costs time proportional to the current length, and callers
        /// still holding the old array do not see the addition. If AvailableLanguages was set to
        /// null, reading its Length throws.
        /// </summary>
        public void AddAvailableLanguage(TextToSpeechLanguage language)
        {
            List<TextToSpeechLanguage> items = new List<TextToSpeechLanguage>();
            for (int i = 0; i < _AvailableLanguages.Length; i++)
            {
                items.Add(AvailableLanguages[i]);
            }
            items.Add(language);
            _AvailableLanguages = items.ToArray();
        }

        //Properties
        [DataMember()]
        public string AssistantID
        {
            get
            {
                return _AssistantID;
            }
            set
            {
                _AssistantID = value;
            }
        }

        [DataMember()]
        public string SessionID
        {
            get
            {
                return _SessionID;
            }
            set
            {
                _SessionID = value;
            }
        }

        [DataMember()]
        public string Avatar
        {
            get
            {
                return _Avatar;
            }
            set
            {
                _Avatar = value;
            }
        }

        [DataMember()]
        public bool WelcomeMessage
        {
            get
            {
                return _WelcomeMessage;
            }
            set
            {
                _WelcomeMessage = value;
            }
        }

        [DataMember()]
        public TextToSpeechLanguage Language
        {
            get
            {
                return _Language;
            }
            set
            {
                _Language = value;
            }
        }

        [DataMember()]
        public TTSVoiceGender VoiceGender
        {
            get
            {
                return _VoiceGender;
            }
            set
            {
                _VoiceGender = value;
            }
        }

        [DataMember()]
        public float VoicePitch
        {
            get
            {
                return _VoicePitch;
            }
            set
            {
                _VoicePitch = value;
            }
        }

        [DataMember()]
        public TextToSpeechLanguage[] AvailableLanguages
        {
            get
            {
                return _AvailableLanguages;
            }
            set
            {
                _AvailableLanguages = value;
            }
        }
    }

}
