/*
 * Gives the bot's renderers one shared material and sets their textures through a single
 * MaterialPropertyBlock. Awake creates the block, collects and filters the renderers, and applies
 * the inspector's MainTexture. Init can later swap in the texture looked up by skin ID. Each
 * texture change pushes the block to all collected renderers, along with shadow and probe settings
 * chosen from the user's quality level.
 */
using PririLix.Core.Modules;
using PririLix.Core.Modules.Settings;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

public class AISkinner : MonoBehaviour
{
    public bool UseBumpMap = false;

    public Material Material;

    public Texture MainTexture;

    public Texture BumpMap;

    private MaterialPropertyBlock _block;
    private List<Renderer> _renderers;

    /// <summary>
    /// Must come after Awake, because it writes into the block and the renderer list that Awake
    /// creates.
    /// </summary>
    public void Init(int skinID)
    {
        SetTextures(PririLix.Messages.Resources.GetTextureByID.Request(skinID));
    }

    private void SetTextures(Texture mainTexture)
    {
        _block.SetTexture("_MainTex", mainTexture);
        if (UseBumpMap) _block.SetTexture("_BumpMap", BumpMap);
        SetBlockToRenderers();
    }

    void SetBlockToRenderers()
    {
        foreach (var r in _renderers)
        {
            r.SetPropertyBlock(_block);

            // Low and Medium turn shadow casting off and use light probes, while High casts
            // shadows with light probes off. Any other level leaves the renderer's own settings
            // untouched.
            switch (SettingsModule.User.Settings.QualityLevel)
            {
                case (int)QualityLevel.Low:
                case (int)QualityLevel.Medium:
                    r.shadowCastingMode = ShadowCastingMode.Off;
                    r.receiveShadows = false;
                    r.useLightProbes = true;
                    r.reflectionProbeUsage = ReflectionProbeUsage.Off;
                    break;

                case (int)QualityLevel.High:
                    r.shadowCastingMode = ShadowCastingMode.On;
                    r.receiveShadows = false;
                    r.useLightProbes = false;
                    r.reflectionProbeUsage = ReflectionProbeUsage.Off;
                    break;
            }
        }
    }

    void FindRenderers()
    {
        _renderers = GetComponentsInChildren<Renderer>().ToList();
        if (_renderers == null) return;

        for (int i = 0; i < _renderers.Count; i++)
        {
            // Minimap-layer renderers and line renderers are dropped. Stepping i back after
            // RemoveAt makes sure the element that shifts into index i is still checked.
            if (_renderers[i].gameObject.layer == LayerMask.NameToLayer("Minimap") || _renderers[i] is LineRenderer)
            {
                _renderers.RemoveAt(i);
                i--;
            }
            else _renderers[i].material = Material;
        }
    }

    private void Awake()
    {
        _block = new MaterialPropertyBlock();

        FindRenderers();

        SetTextures(MainTexture);
    }
}
