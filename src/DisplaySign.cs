/*
 * Shows a sign image briefly. Initiate loads Signs/<image> from Resources, grows the object from
 * 0.3 to full scale over SIGN_DURATION, and the coroutine then destroys it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DisplaySign : MonoBehaviour
{
    public void Initiate(Monument monument)
    {
        var image = transform.GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>(string.Format("Signs/{0}", monument.image));
        StartCoroutine(Animate(transform, 0.3f, 1, Constants.SIGN_DURATION));
    }

    public IEnumerator Animate(Component obj, float start, float end, float lerpTime = 0.5f)
    {
        float time;
        float startTime = Time.time;

        while (true)
        {
            time = (Time.time - startTime) / lerpTime;
            // Mathf.Lerp clamps the time, so the final scale is exactly 1.
            var size = Mathf.Lerp(start, end, time);
            obj.transform.localScale = new Vector2(size, size);

            if (time >= 1) break;
            yield return new WaitForEndOfFrame();
        }

        Destroy(this.gameObject);
    }
}
