using UnityEngine;

/// <summary>
/// Moves a Light's intensity along a sine wave around its starting value.
/// </summary>
public class CandleFlicker : MonoBehaviour
{
    public float fluctuationSpeed = 1f; // Geschwindigkeit der Lichtschwankung
    public float minIntensity = 0.5f;   // Minimale Lichtintensität
    public float maxIntensity = 1.5f;   // Maximale Lichtintensität
    private Light candleLight;

    private float originalIntensity;

    void Start()
    {
        candleLight = GetComponent<Light>();

        if (candleLight != null)
        {
            originalIntensity = candleLight.intensity;
        }
        else
        {
            Debug.LogWarning("CandleFlicker script is attached to an object without a Light component.");
        }
    }

    void Update()
    {
        if (candleLight != null)
        {
            // Berechne die aktuelle Intensität basierend auf der Zeit
            float time = Mathf.Sin(Time.time * fluctuationSpeed);
            // Maps sin from [-1, 1] to [0, 1]; with the defaults the result lies between 0.5× and
            // 1.5× the original intensity.
            float intensity = Mathf.Lerp(minIntensity, maxIntensity, (time + 1f) / 2f); // Mappt den Zeitwert von [-1, 1] zu [minIntensity, maxIntensity]

            // Setze die Lichtintensität
            candleLight.intensity = originalIntensity * intensity;
        }
    }
}
