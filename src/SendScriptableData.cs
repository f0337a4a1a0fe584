using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data asset of a bet table: for each spot, by its object name (Tag), the value sent to the
/// server and the code character of the spot.
/// </summary>
public class SendScriptableData : ScriptableObject
{
    public List<SendValueItem> SendValueDictionry = new List<SendValueItem>();

    [Serializable]
    public class SendValueItem
    {
        public string Tag;
        public string SendValue;
        public char CodeName;
    }
}
