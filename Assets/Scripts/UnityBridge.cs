using System.Globalization;
using UnityEngine;

/// <summary>
/// The bridge to the phone, whose plug-in sends the light sensor's readings in as Unity messages.
/// </summary>
public class UnityBridge : MonoBehaviour {
    public static UnityBridge instance;
    private float light;

    void Awake(){
        instance = this;
    }

    /// <summary>
    /// The phone's message with the latest reading of its light sensor.
    /// </summary>
    public void setLight(string value){
        light = float.Parse(value, CultureInfo.InvariantCulture);
    }

    public float getLight(){
        return light;
    }
}
