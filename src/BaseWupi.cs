/*
 * Base for placeable world objects. It holds the identity tag, a float type key into the
 * PlaceConstants lookup tables and a buttons object, and gives subclasses empty hooks for the
 * place-and-build flow and for saving. BeShow puts a hidden or loaded object into the world, and
 * GetPlaceParam turns it back into placement data.
 */
using UnityEngine;

public abstract class BaseWupi : MonoBehaviour {
    // 标识1；2；3；4...序号
    public string nameTag;
    // 物种类型
    public float wpType;
    public bool isFrozen;
    public GameObject buttons;
    public bool isShow = true;

	public PlaceParam GetPlaceParam() {
        // A type with no prefab entry cannot be described for placement, so the caller gets null.
        if (!PlaceConstants.prefabMap.ContainsKey(wpType)) {
            return null;
        }
        return new PlaceParam{wpTag = nameTag, wpType = wpType, pos = transform.position, scale = transform.localScale.x, status = 0, prefabName = PlaceConstants.prefabMap[wpType]};
    }

    public virtual void LookDetail() {
    }

    public virtual void StartCaiji() {
    }


    public virtual void StartPick() {
    }

    public virtual void ReadyToPut() {
    }

    public virtual void SureToPut() {
    }

    public virtual void NotToPut() {
    }

    public virtual void FinishToBuild() {
    }

    public virtual bool CheckIfCanPut() {
        return false;
    }

    public virtual void BeShow(Vector3 pos, float scal, string tag, int status, bool isFirstBuild) {
        nameTag = tag;
        transform.position = pos;
        if (scal > 0) {
            transform.localScale = new Vector3(scal, scal, scal);
            if (buttons != null) {
                buttons.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }else if (scal < 0) {
            transform.localScale = new Vector3(scal, -scal, -scal);
            if (buttons != null) {
                buttons.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }else {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        // Status 0 means visible, and only then is a map icon added; any other status keeps the
        // object inactive.
        if (status == 0) {
            this.gameObject.SetActive(true);
            if (PlaceConstants.mapTag.ContainsKey(wpType)) {
                MapManager.instance.BuildNewItemShowIcon(tag, pos, 1, BuildUtil.GetMapSprite(PlaceConstants.mapTag[wpType]));
            }
        }else {
            this.gameObject.SetActive(false);
        }
        if (buttons != null) {
            buttons.SetActive(false);
        }
        isShow = true;
    }

    public virtual void BeHidden() {
        isShow = false;
        this.gameObject.SetActive(false);
    }

    public virtual PlaceSave GetPlaceSave() {
        return null;
    }

    public virtual void RebuildSaveData(PlaceSave data) {

    }

    /// <summary>
    /// 根据物品类型，判断可放置的距离
    /// </summary>
    public virtual float GetBuildDistance() {
        return 3F;
    }
}
