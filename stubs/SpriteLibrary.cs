// Stand-in for the sprite library's renderer components (SpriteRoot, PackedSprite, CSpriteFrame),
// which can't be had here. A sprite only keeps its state (size, hidden, the clip playing) for the
// host's screen listing; nothing is rendered.
using UnityEngine;

public class CSpriteFrame { }

public class SpriteRoot : MonoBehaviour
{
    public float width = 1;
    public float height = 1;
    bool hidden;

    public void Hide(bool tf) { hidden = tf; }
    public bool IsHidden() { return hidden; }
    /// <summary>The library sizes the mesh from width and height here; with no mesh there is nothing to do.</summary>
    public void CalcSize() { }

    /// <summary>One line of the screen listing: screen rect (y down), scale, turn and clip.</summary>
    internal virtual string Describe(Camera cam)
    {
        Vector3 s = transform.lossyScale;
        Vector3 a = cam.WorldToScreenPoint(transform.position - new Vector3(width * s.x / 2, -height * s.y / 2, 0));
        Vector3 b = cam.WorldToScreenPoint(transform.position + new Vector3(width * s.x / 2, -height * s.y / 2, 0));
        return string.Format("sprite  {0} {1}{2}", new Rect(a.x, Screen.height - a.y, b.x - a.x, a.y - b.y), name,
            transform.eulerAngles.y == 0 ? "" : string.Format(" turned {0:0}", transform.eulerAngles.y % 360));
    }
}

public class PackedSprite : SpriteRoot
{
    public string playingClip = "";

    public void PlayAnim(string name) { playingClip = name; }
    public void StopAnim() { playingClip = ""; }

    internal override string Describe(Camera cam)
    {
        return base.Describe(cam) + (playingClip == "" ? "" : " clip " + playingClip);
    }
}
