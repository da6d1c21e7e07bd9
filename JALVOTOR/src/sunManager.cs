/*
 * Colors the sun's light and glow from starmapManager.sunColor, and plays two warp animations that
 * push the sun away along negative z. The full warp then recolors the sun and regrows it at (0, 2,
 * 7); the planet warp hides the sun and either grows the planet at that spot or, after
 * setToStation, hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sunManager : MonoBehaviour
{
    public Renderer glow;
    public Renderer bigGlow;
    public GameObject planet;
    public bool usingStation;
    void Start()
    {
        StartCoroutine(delaySunColor());
    }

    IEnumerator delaySunColor()
    {
        yield return new  WaitForSeconds(0.1f);
        updateSunColor();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void fullWarpAnimation()
    {
        StartCoroutine(doFullWarpAnimation());
    }

    public void planetWarpAnimation()
    {
        StartCoroutine(doPlanetWarpAnimation());
    }

    IEnumerator doFullWarpAnimation()
    {
        yield return new WaitForSeconds(0.90f);
        float speed = 0.0f;
        //move forward pretty fast - fade out glow
        while (speed < 30)
        {
            // Speed rises 10 per second until it reaches 30, about three seconds, covering roughly
            // 45 units.
            speed += Time.deltaTime * 10;
            transform.position = transform.position - new Vector3(0, 0, 1) * speed * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(2.0f);
        updateSunColor();
        transform.localScale = Vector3.zero;
        transform.position = new Vector3(0, 2, 7);
        float goTime = 0f;
        while (goTime <= 0.1f)
        {
            // goTime reaches 0.1 after about three seconds; lerping the current scale by it each
            // frame eases toward full size.
            goTime += (Time.deltaTime / 30);
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, goTime);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator doPlanetWarpAnimation()
    {
        // Detached first so that, if it hung under the sun, it stays put while the sun moves.
        planet.transform.parent = null;
        yield return new WaitForSeconds(0.90f);
        float speed = 0.0f;
        //move forward pretty fast - fade out glow
        while (speed < 15)
        {
            // Speed rises 5 per second until it reaches 15, about three seconds and 22.5 units.
            speed += Time.deltaTime*5;
            transform.position = transform.position - new Vector3(0, 0, 1) * speed * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.0f);
        glow.gameObject.SetActive(false);
        bigGlow.gameObject.SetActive(false);
        GetComponent<Renderer>().enabled = false;
        if (!usingStation)
        {
            planet.transform.localScale = Vector3.zero;
            planet.transform.position = new Vector3(0, 2, 7);
            planet.SetActive(true);
            float goTime = 0f;
            while (goTime <= 1.0f)
            {
                // Grows linearly from zero to full size over about six seconds.
                goTime += (Time.deltaTime / 6);
                planet.transform.localScale = Vector3.one * goTime;
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            planet.SetActive(false);
        }
    }

    public void updateSunColor()
    {
        GetComponent<Light>().color = starmapManager.sunColor;
        glow.material.SetColor("_TintColor", starmapManager.sunColor + Color.yellow*0.15f);
        // Color.black adds 1 to alpha, so the big glow keeps a tenth of the sun's color with
        // raised alpha.
        bigGlow.material.SetColor("_TintColor", starmapManager.sunColor*0.1f + Color.black);

    }

    public void setToStation()
    {
        usingStation = true;
    }

}
