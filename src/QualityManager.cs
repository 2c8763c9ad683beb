/*
 * Records each mesh renderer's baked lightmap settings when the scene starts, then applies the
 * saved quality level. Level 0 sets every recorded renderer's lightmap index to -1 and lowers
 * texture resolution by one mip level, while level 1 restores the recorded lightmaps and full
 * textures. F5 and F6 pick these levels during play. Init must fill the list before any call to
 * SetQualityLevel.
 */
using System.Collections.Generic;
using UnityEngine;

public class QualityManager : MonoBehaviour
{
    public static QualityManager Instance;
    private List<LightData> LightDatas;
    private void Start()
    {
        Instance = this;
        Init();
        SetQualityLevel(Data.UsersInfo.QualityLevel);
    }

    private void Init()
    {
        LightDatas = new List<LightData>();
        MeshRenderer[] renderers = FindObjectsOfType<MeshRenderer>();
        for (int i = renderers.Length - 1; i >= 0; --i)
        {
            MeshRenderer render = renderers[i];
            // Renderers with index -1 have no lightmap, so they are not recorded and stay
            // untouched at both levels.
            if (render.lightmapIndex != -1)
            {
                LightDatas.Add(new LightData(render));
            }
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.F5))
        {
            SetQualityLevel(0);
        }
        if (Input.GetKeyDown(KeyCode.F6))
        {
            SetQualityLevel(1);
        }
    }

    public void SetQualityLevel(int level)
    {
        // Any other level is still saved but changes nothing.
        Data.UsersInfo.QualityLevel = level;
        switch (level)
        {
            case 0:
                SetLightMap(false);
                QualitySettings.masterTextureLimit = 1;
                break;
            case 1:
                SetLightMap(true);
                QualitySettings.masterTextureLimit = 0;
                break;
        }
    }

    private void SetLightMap(bool enable)
    {
        for (int i = LightDatas.Count - 1; i >= 0; --i)
        {
            LightDatas[i].SetLightMap(enable);
        }
    }

    private class LightData
    {
        public MeshRenderer Render;
        public int Index;
        public Vector4 ScaleOffset;
        /// <summary>
        /// The values must be captured before any disable, or -1 would be recorded and restoring
        /// could never bring back the baked lightmap.
        /// </summary>
        public LightData(MeshRenderer render)
        {
            Render = render;
            Index = Render.lightmapIndex;
            ScaleOffset = Render.lightmapScaleOffset;
        }

        public void SetLightMap(bool enable)
        {
            if (enable)
            {
                Render.lightmapIndex = Index;
                Render.lightmapScaleOffset = ScaleOffset;
            }
            else
            {
                Render.lightmapIndex = -1;
            }
        }
    }
}
