/*
 * A coroutine picks one configured start/end transform pair at random and sweeps the camera's
 * position and rotation between them over that pair's timer seconds.
 */
using UnityEngine;
using System.Collections;
public class CameraLookScene : MonoBehaviour
{
    public Camera cameraTran;

    public CameraLookSceneAniTran[] clsat;

    [HideInInspector]
    public CameraLookSceneAniTran current;

    public IEnumerator LookScene()
    {
        // clsat must hold at least one entry.
        current = clsat[Random.Range(0, clsat.Length)];
        float t = 0;
        cameraTran.transform.position = current.startpos.position;
        while (t < current.timer)
        {
            t += Time.deltaTime;
            // This yields before moving, so the first frame stays at startpos; the last step can
            // push t past timer, but both Slerp calls clamp to the end pose.
            yield return 1f;

            cameraTran.transform.position = Vector3.Slerp(current.startpos.position, current.endpos.position, t / current.timer);
            cameraTran.transform.rotation = Quaternion.Slerp(current.startpos.rotation, current.endpos.rotation, t / current.timer);
        }
    }

    [System.Serializable]
    public class CameraLookSceneAniTran
    {
        [SerializeField]
        public Transform startpos;
        [SerializeField]
        public Transform endpos;
        [SerializeField]
        public float timer = 2f;
    }
}
