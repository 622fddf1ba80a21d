/*
 * Slider subclass that redraws its foreground and thumb from value. A filled sprite gets its fill
 * amount, with a horizontal or vertical fill direction switched to match the slider axis. Any
 * other widget gets a clipped draw region instead. The thumb then slides between the midpoints of
 * the two ends of the foreground, or of the background when there is no foreground, after those
 * corners are inset.
 */
using UnityEngine;

public class TGSlider : UISlider
{
    public override void ForceUpdate ()
    {
        mIsDirty = false;
        bool alphaCutoff = false;

        if (mFG != null)
        {
            UIBasicSprite bs = mFG as UIBasicSprite;

            if (isHorizontal)
            {
                if (bs != null && bs.type == UIBasicSprite.Type.Filled)
                {
                    if (bs.fillDirection == UIBasicSprite.FillDirection.Horizontal ||
                        bs.fillDirection == UIBasicSprite.FillDirection.Vertical)
                    {
                        bs.fillDirection = UIBasicSprite.FillDirection.Horizontal;
                        bs.invert = isInverted;
                    }
                    bs.fillAmount = value;
                }
                else
                {
                    // Without a filled sprite, the draw region is clipped: at value 0.25 it is (0,
                    // 0, 0.25, 1), or (0.75, 0, 1, 1) when inverted.
                    mFG.drawRegion = isInverted ? new Vector4(1f - value, 0f, 1f, 1f) : new Vector4(0f, 0f, value, 1f);
                    mFG.enabled = true;
                    // A value under 0.001 hides the foreground at the end of the method, after the
                    // thumb has been placed.
                    alphaCutoff = value < 0.001f;
                }
            }
            else if (bs != null && bs.type == UIBasicSprite.Type.Filled)
            {
                if (bs.fillDirection == UIBasicSprite.FillDirection.Horizontal ||
                    bs.fillDirection == UIBasicSprite.FillDirection.Vertical)
                {
                    bs.fillDirection = UIBasicSprite.FillDirection.Vertical;
                    bs.invert = isInverted;
                }
                bs.fillAmount = value;
            }
            else
            {
                mFG.drawRegion = isInverted ? new Vector4(0f, 1f - value, 1f, 1f) : new Vector4(0f, 0f, 1f, value);
                mFG.enabled = true;
                alphaCutoff = value < 0.001f;
            }
        }

		if (thumb != null)
        {
            if (mFG != null || mBG != null)
            {
                Vector3[] corners = (mFG != null) ? mFG.localCorners : mBG.localCorners;
                Vector4 padding = (mFG != null) ? mFG.border : mBG.border;

                // Horizontally, each side is inset by its border plus 22 units, which shortens the
                // thumb's travel. Vertically, the bottom corners move up by the bottom border
                // minus 1 and the top corners move down by the top border.
                corners[0].x += padding.x + 22f;
                corners[1].x += padding.x + 22f;
                corners[2].x -= padding.z + 22f;
                corners[3].x -= padding.z + 22f;

                corners[0].y += padding.y - 1f;
                corners[1].y -= padding.w;
                corners[2].y -= padding.w;
                corners[3].y += padding.y - 1f;

                Transform fgT = (mFG != null) ? mFG.cachedTransform : mBG.cachedTransform;

                // The inset corners are converted to world space before the thumb position is
                // computed from them.
                for (int i = 0; i < 4; ++i)
                    corners[i] = fgT.TransformPoint(corners[i]);

                if (isHorizontal)
                {
                    Vector3 bottom = Vector3.Lerp(corners[0], corners[1], 0.5f);
                    Vector3 top = Vector3.Lerp(corners[2], corners[3], 0.5f);
                    // Inverting uses 1 - value, so a value of 0.2 puts the thumb 80% of the way
                    // along.
                    SetThumbPosition(Vector3.Lerp(bottom, top, isInverted ? 1f - value : value));
                }
                else
                {
                    Vector3 left = Vector3.Lerp(corners[0], corners[3], 0.5f);
                    Vector3 right = Vector3.Lerp(corners[1], corners[2], 0.5f);
                    SetThumbPosition(Vector3.Lerp(left, right, isInverted ? 1f - value : value));
                }
            }
        }

        if (alphaCutoff) mFG.enabled = false;
    }
}
