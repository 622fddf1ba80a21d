// Stand-in of NGUI's UICenterOnChild: on Recenter, picks the child (of this object) nearest to
// the middle of the enclosing scroll view's clip region and springs the view to centre it.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    /// <summary>Called when the centring spring has finished.</summary>
    public SpringPanel.OnFinished onFinished;

    [SerializeField] float springStrength = 8f;

    GameObject mCenteredObject;

    /// <summary>The child last centred on.</summary>
    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    /// <summary>Centres the scroll view on the child nearest to its middle.</summary>
    public void Recenter()
    {
        UIScrollView view = FindScrollView();
        if (view == null) return;
        UIPanel panel = view.panel;
        if (panel == null) return;

        Transform panelTrans = panel.cachedTransform;
        Vector4 clip = panel.finalClipRegion;
        Vector3 center = panelTrans.TransformPoint(new Vector3(clip.x, clip.y, 0f));
        // Aims ahead of the momentum so the child the view is heading to wins, then stops it.
        Vector3 picking = center - view.currentMomentum * (view.momentumAmount * 0.1f);
        view.currentMomentum = Vector3.zero;

        Transform trans = transform;
        Transform closest = null;
        float best = float.MaxValue;
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            float d = Vector3.SqrMagnitude(child.position - picking);
            if (d < best)
            {
                best = d;
                closest = child;
            }
        }
        if (closest == null) return;

        mCenteredObject = closest.gameObject;
        Vector3 offset = panelTrans.InverseTransformPoint(closest.position) - panelTrans.InverseTransformPoint(center);
        if (!view.canMoveHorizontally) offset.x = 0f;
        if (!view.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
    }

    UIScrollView FindScrollView()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIScrollView v = t.GetComponent<UIScrollView>();
            if (v != null) return v;
        }
        return null;
    }
}
