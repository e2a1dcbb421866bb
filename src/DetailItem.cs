/*
 * Animated popup announcing one item change (a gain, loss or cost) with its sprite and "name x
 * count". LazyInit waits half a second, records the starting anchored and world positions, then
 * hides the object; the Set methods use myRect from that step, so LazyInit must have finished
 * before they are called. Once shown, FixedUpdate counts showTime down and, in the final second,
 * fades both image and text. Gains also glide toward targetRect in that last second, while costs
 * start on targetRect and glide back to the starting position for the whole time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 资源细节：如加了1个x，减了1个x
/// </summary>
public class DetailItem : MonoBehaviour {

    public Image detailImage;
    public Text detailText;

    private float showTime;

    private Vector2 initPos;
    private Vector3 init3dPos;

    private RectTransform myRect;
    public RectTransform targetRect;

    private bool addCailiao;
    private bool costCailiao;

    private void Start() {
        StartCoroutine(LazyInit());
    }

    private IEnumerator LazyInit() {
        yield return new WaitForSeconds(0.5f);
        initPos = gameObject.GetComponent<RectTransform>().anchoredPosition;
        myRect = gameObject.GetComponent<RectTransform>();

        init3dPos = myRect.position;
        gameObject.SetActive(false);

        detailImage.enabled = true;
        detailText.enabled = true;
    }

    private void FixedUpdate() {
        if (showTime > 0) {
            showTime -= Time.deltaTime;
            if (costCailiao) {
                myRect.position = Vector3.Lerp(myRect.position, init3dPos, 5.0f * Time.deltaTime);
            }

            if (showTime < 1.0f) {
                if (addCailiao) {
                    myRect.position = Vector3.Lerp(myRect.position, targetRect.position, 5.0f * Time.deltaTime);
                }
                // Alpha falls by the elapsed time each tick, so starting from 1 it reaches about 0
                // across the last second.
                detailImage.color = new Color(1, 1, 1, detailImage.color.a - Time.deltaTime);
                detailText.color = new Color(detailText.color.r, detailText.color.g, detailText.color.b, detailText.color.a - Time.deltaTime);
            }
            if (showTime <= 0.0f) {
                SetDetailDisable();
            }
        }
    }

    public void SetDetailGetEnable(Wuping wp, int num) {
        detailImage.sprite = BuildUtil.GetWupingSprite(wp);
        detailText.text = BuildUtil.GetWupingName(wp) + " x " + num;
        showTime = 3.0f;
        detailImage.color = new Color(1, 1, 1, 1);
        detailText.color = new Color(0, 1, 0, 1);
        myRect.anchoredPosition = initPos;
        addCailiao = true;
        costCailiao = false;
        this.gameObject.SetActive(true);
    }

    public void SetDetailLoseEnable(Wuping wp, int num) {
        detailImage.sprite = BuildUtil.GetWupingSprite(wp);
        detailText.text = BuildUtil.GetWupingName(wp) + " x " + num;
        // Losses stay five seconds, so fading starts after four; gains and costs stay three
        // seconds and fade after two.
        showTime = 5.0f;
        detailImage.color = new Color(1, 1, 1, 1);
        detailText.color = new Color(1, 0, 0, 1);
        myRect.anchoredPosition = initPos;
        addCailiao = false;
        costCailiao = false;
        this.gameObject.SetActive(true);
    }

    public void SetDetailCostEnable(Wuping wp, int num) {
        detailImage.sprite = BuildUtil.GetWupingSprite(wp);
        detailText.text = BuildUtil.GetWupingName(wp) + " x " + num;
        showTime = 3.0f;
        detailImage.color = new Color(1, 1, 1, 1);
        detailText.color = new Color(1, 1, 1, 1);
        myRect.position = targetRect.position;
        addCailiao = false;
        costCailiao = true;
        this.gameObject.SetActive(true);
    }

    public void SetDetailDisable() {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// True once at most one second remains, so an idle popup or one already fading counts as free;
    /// a fresh gain answers false for its first two seconds.
    /// </summary>
    public bool ifCanShow() {
        if (showTime > 1.0f) {
            return false;
        }
        return true;
    }

}
