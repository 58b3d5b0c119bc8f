/*
 * Scales the parent transform and sets the material's texture tiling from a carpet level. Both
 * targets are read once in Awake, so SetCarpet does nothing if either is missing.
 */
using UnityEngine;

public class CarpetTiling : MonoBehaviour
{
    private Transform parentTsm;
    private Material carpetMat;

    /// <summary>
    /// Indexed by the level after it is clamped to 0–5 and paired with tilings, so level 2 gives
    /// scale 0.35 and tiling 1.75.
    /// </summary>
    private float[] scales = { 0.25f, 0.3f, 0.35f, 0.4f, 0.45f ,0.5f };
    private float[] tilings = { 1.25f, 1.5f, 1.75f, 2f, 2.25f ,2.5f };

    /// <summary>
    /// 初始化获取信息
    /// </summary>
    private void Awake()
    {
        parentTsm = transform.parent;
        carpetMat = renderer.material;
    }

    /// <summary>
    /// 设置地毯等级
    /// </summary>
    /// <param name="level"></param>
    public void SetCarpet(int level)
    {
        if (parentTsm == null || carpetMat == null)
            return;

        level = Mathf.Clamp(level, 0, 5);
        // 计算并设置父物体的Transform
        parentTsm.localScale = new Vector3(scales[level], scales[level], scales[level]);
        // 计算并设置材质的Tiling
        carpetMat.mainTextureScale = new Vector2(tilings[level], tilings[level]);
    }
}
