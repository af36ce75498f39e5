/*
 * Holds one effect setting: an enum type, an enabled flag and a free-form parameter string that is
 * stored unparsed. Product keeps these in its Effects array, and a new effect starts disabled.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable]
    [DataContract]
    public class PostProcessingEffect
    {
        private bool _Enabled;
        private PostProcessingEffectType _Type;
        [DataMember]
        public PostProcessingEffectType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        [DataMember]
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        private string _Parameters;
        [DataMember]
        public string Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }
    }
}
