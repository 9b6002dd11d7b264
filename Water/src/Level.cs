/*
 * Sets up a track's start area. Awake places an instance of GamePlay's prefabsGo under
 * START/Font_GO, tags that object as the start position, and collects eight AI spawn points by
 * child path. Start then adds a MapMarker to the object and hides it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level : MonoBehaviour
{
    public int startLap;
    public int startRank;
    public int showEndPos;
    public int currentRankWayPoint;
    public bool isForward = true;
    public Transform[] aiSpawnPoint;
    public Transform playerSpawnPoint;
    [HideInInspector]
    public GameObject currentLAP;
    public GameObject Go;
    public GameObject fireStartPos;
    private void Awake()
    {
        // Find returns null for any missing "StartPoint/i" child, so that slot stays empty.
        aiSpawnPoint = new Transform[8];
        Go =transform.Find("START/Font_GO").gameObject;
        GameObject sign = Instantiate(GamePlay.Instance.prefabsGo, Go.transform);
        sign.transform.localPosition = Vector3.zero;
        sign.transform.localScale = Vector3.one*3;
        sign.transform.localEulerAngles = Vector3.zero;
        currentLAP = sign;
       
        // The tag is set before Start adds the MapMarker, because the MapMarker's Start reads this
        // tag to pick the start-line icon.
        Go.tag = "StartPos";

        for (int i = 0; i < aiSpawnPoint.Length; i++)
        {
            aiSpawnPoint[i] = transform.Find("StartPoint/" + i);
        }
    }


    private void Start()
    {

        Go.AddComponent<MapMarker>();
        Go.SetActive(false);
    }
}
