/*
 * Moves a germ in a random wander inside a box read from four scene objects named xMax, yMax, xMin
 * and yMin. Each frame adds x and y to the germ's local position. Crossing a limit picks a new
 * speed that points back inside. After one second without a bounce, both speeds are drawn again.
 */
using UnityEngine;

public class Germ : MonoBehaviour {
    
    public float velocidadMax = 0.05f; // determinar la velocidad mínima y máxima

    float xMax;
    float yMax;
    float xMin;
    float yMin;
    float x;
    float y;

    float tiempo;
    float angulo;

    void Start(){
        // If any of the four objects is missing, all four limits stay at zero.
        if (GameObject.Find("xMax") != null && GameObject.Find("yMax") != null && GameObject.Find("xMin") != null && GameObject.Find("yMin") != null )
        {
            xMax = GameObject.Find("xMax").transform.localPosition.x;
            yMax = GameObject.Find("yMax").transform.localPosition.y;
            xMin = GameObject.Find("xMin").transform.localPosition.x;
            yMin = GameObject.Find("yMin").transform.localPosition.y;
        }
		x = UnityEngine.Random.Range(-velocidadMax,velocidadMax);
		y = UnityEngine.Random.Range(-velocidadMax,velocidadMax);
		angulo = Mathf.Atan2(x,y)*Mathf.Rad2Deg + 90;
    }

    void Update (){
        tiempo+=Time.deltaTime;
        //limites
        if (transform.localPosition.x > xMax) {
            // With velocidadMax 0.05, past xMax the new x lies in [-0.05, 0], so the germ drifts
            // left until it is back inside.
            x = UnityEngine.Random.Range(-velocidadMax, 0);
            angulo = Mathf.Atan2(x, y) * Mathf.Rad2Deg + 90;
            tiempo=0;
        }
        if (transform.localPosition.x < xMin) {
            x = UnityEngine.Random.Range(0, velocidadMax);
            angulo = Mathf.Atan2(x, y) * Mathf.Rad2Deg + 90;
            tiempo=0;
        }

        if (transform.localPosition.y > yMax) {
            y = UnityEngine.Random.Range(-velocidadMax, 0);
            angulo = Mathf.Atan2(x, y) * Mathf.Rad2Deg + 90;
            tiempo=0;
        }
        if (transform.localPosition.y < yMin) {
            y = UnityEngine.Random.Range(0, velocidadMax);
            angulo = Mathf.Atan2(x, y) * Mathf.Rad2Deg + 90;
            tiempo=0;
        }

        // Bounces reset tiempo too, so this redraw waits a full second after each one.
        if(tiempo>1f){
			x = UnityEngine.Random.Range(-velocidadMax,velocidadMax);
			y = UnityEngine.Random.Range(-velocidadMax,velocidadMax);
			angulo = Mathf.Atan2(x,y)*Mathf.Rad2Deg + 90;
			tiempo=0;
        }


        // The step is added once per frame and is not scaled by Time.deltaTime.
        transform.localPosition = new Vector3(transform.localPosition.x + x,
                                              transform.localPosition.y + y,
                                              transform.localPosition.z);

    }
}
