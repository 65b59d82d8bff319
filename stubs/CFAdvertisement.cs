// Stand-in for the ad service's script, which can't be had here: it shows no ads and only holds
// the analytics object that the main menu hands it.
using UnityEngine;

public class CFAdvertisement : MonoBehaviour
{
    public ApsalarPlugin apsalar;
}
