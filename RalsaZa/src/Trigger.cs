/*
 * Holds one trigger: an int position, target, message and parameter strings, and a sync enum, with
 * no checks on any of them. TextToSpeech keeps these in its Triggers array. A new trigger has
 * position zero, null strings and the sync enum's zero value.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable]
    [DataContract]
    public class Trigger
    {
        private int _Position;
        [DataMember]
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private string _Target;
        [DataMember]
        public string Target
        {
            get { return _Target; }
            set { _Target = value; }
        }

        private string _Message;
        [DataMember]
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        private string _Parameter;
        [DataMember]
        public string Parameter
        {
            get { return _Parameter; }
            set { _Parameter = value; }
        }

        private SyncType _Sync;
        [DataMember]
        public SyncType Sync
        {
            get { return _Sync; }
            set { _Sync = value; }
        }
    }
}
