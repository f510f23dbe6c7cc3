/*
 * Drags a stethoscope onto StethoPoint, which appears at (0.7, -0.34) when the stethoscope is
 * grabbed. On a hit the stethoscope locks at (0.61, -1.3) and StethoMachine slides in to x 2.26.
 * After that 0.8 second tween, ScaleHeart makes the machine's first child pulse while its sound
 * plays. Five seconds later OnComplete slides the machine and stethoscope out, brings BPMachine in
 * to x 0 and restarts the stars. onDone then destroys the machine and the stethoscope after one
 * second.
 */
using UnityEngine;

public class StethoScript : MonoBehaviour
{

    public GameObject BPMachine, StethoMachine,StethoPoint;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    public GameObject StarParticle;

    /// <summary>
    /// Set on a hit and never cleared, so later presses and releases skip the grab and return
    /// logic.
    /// </summary>
    private bool IsDone;
    private bool isDragging = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if (IsDone == false)
        {
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.0F, "y", 1.0F, "time", 0.5F, "easetype", iTween.EaseType.linear));
            StethoPoint.SetActive(true);
            StethoPoint.transform.position = new Vector3(0.7F, -0.34F, 0.0F);
            ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
            Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0F));
        }
    }

    void OnMouseUp()
    {
        if (IsDone == false)
        {
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            StethoPoint.SetActive(false);
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.9F, "y", 0.9F, "time", 0.5F, "easetype", iTween.EaseType.linear));
            // Returns the stethoscope to its tray at (0, -4.39) at 0.9 scale, with the idle
            // ScaleTo effect on again.
            iTween.MoveTo(this.gameObject, new Vector3(0.0F, -4.39F, 0.0F), 0.2F);
        }
    }

    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0F);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;

        transform.position = curPosition;

        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(StethoPoint.GetComponent<BoxCollider>().bounds))
        {
            IsDone = true;
            isDragging = true;
            iTween.MoveTo(StethoMachine, iTween.Hash("x", 2.26F, "time", 0.8F, "easetype", iTween.EaseType.linear));
            this.gameObject.transform.position = new Vector3(0.61F, -1.3F, 0.0F);
            StethoPoint.SetActive(false);
            // 0.8 seconds matches StethoMachine's slide, so the pulse starts once the machine has
            // arrived.
            Invoke("ScaleHeart", 0.8F);
        }

    }

    public void ScaleHeart()
    {
        StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = true;
        // pingPong loops the scale between its start size and 0.8 until the object is destroyed in
        // onDone.
        iTween.ScaleTo(StethoMachine.transform.GetChild(0).gameObject, iTween.Hash("x", 0.8F, "y", 0.8F, "time", 0.5F, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
        Invoke("OnComplete", 5.0F);
    }

    public void OnComplete()
    {
        StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(StethoMachine, iTween.Hash("x", 5.0F, "time", 0.8F, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -5.0F, "time", 0.8F, "easetype", iTween.EaseType.linear));
        // Queued for 1 second so the 0.8 second slide-outs finish before onDone destroys the
        // objects.
        Invoke("onDone", 1.0F);
        iTween.MoveTo(BPMachine, iTween.Hash("x", 0.0F, "time", 0.8F, "easetype", iTween.EaseType.linear));
    }

    public void onDone()
    {
        this.gameObject.transform.position = new Vector3(-8.0F, -2.6F, 0.0F);
        Destroy(StethoMachine);
        Destroy(this.gameObject);
    }
}
