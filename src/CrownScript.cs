/*
 * Holds inspector-assigned crown objects, four numbered and one big per colour, for other scripts
 * to reach through the static Instance.
 */
using UnityEngine;
using DG.Tweening;

public class CrownScript : MonoBehaviour
{

    [Header("Blue Crowns")]
    public GameObject BlueCrown1;
    public GameObject BlueCrown2, BlueCrown3, BlueCrown4, BlueCrown_Big;

    [Header("Red Crowns")]
    public GameObject RedCrown1;
    public GameObject RedCrown2, RedCrown3, RedCrown4, RedCrown_Big;

    [Header("Green Crowns")]
    public GameObject GreenCrown1;
    public GameObject GreenCrown2, GreenCrown3, GreenCrown4, GreenCrown_Big;

    [Header("Yellow Crowns")]
    public GameObject YellowCrown1;
    public GameObject YellowCrown2, YellowCrown3, YellowCrown4, YellowCrown_Big;

    public static CrownScript Instance;

    private void Awake()
    {
        // Each Awake overwrites Instance, so with several copies the last one awakened wins.
        Instance = this;
    }
}
