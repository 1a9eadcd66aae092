/*
 * Sets the draw order of an enemy's body-part meshes when it wakes, in edit mode as well as in
 * play. Awake reads a base sorting order from the parent's SpounPosition.Layer and collects every
 * MeshRenderer under this object into Meshes. It gives each renderer an offset from that base. The
 * offset is looked up by the renderer's GameObject name, in a table chosen by this object's own
 * name. BreakPart then runs for Gunner and overwrites three renderers found by fixed hierarchy
 * paths.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class EEnemieLayer : MonoBehaviour
{
    /// <summary>
    /// Rebuilt from scratch on every Awake, so values assigned in the Inspector do not survive.
    /// </summary>
    public List<MeshRenderer> Meshes;
    [SerializeField]
    private string name;
    /// <summary>
    /// Base sorting order; the default 1 is replaced in Awake before any renderer is sorted.
    /// </summary>
    public int variable = 1;
    public bool isDone = true;

    void Awake()
    {
        name = gameObject.name;
        // This must come before the loop, because both table methods read variable; a parent
        // without SpounPosition throws here and nothing gets sorted.
        variable = transform.parent.GetComponent<SpounPosition>().Layer;

        Meshes = new List<MeshRenderer>();
        // GetComponentsInChildren also returns a renderer on this object itself, and by default it
        // skips inactive children.
        foreach (MeshRenderer mesh in gameObject.GetComponentsInChildren<MeshRenderer>())
        {
            // For example, with the name "Sniper" and a base of 10, calf_L_01 gets 7, arm_L_01
            // gets 9 and weapon_01 gets 11.
            if (name == "Sniper")
            {
                SetLayerSniper(mesh);
            }
            else if (name == "Gunner")
            {
                SetLayerGunner(mesh);
            }
            else
            {
                // Any name other than Sniper or Gunner falls back to the Gunner table.
                SetLayerGunner(mesh);
            }
            Meshes.Add(mesh);
        }
        // BreakPart runs after the loop, so its assignments win over the table values.
        BreakPart();
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The Sniper table: torso_01 sits at base-2 rather than base-1, and pelvis_01, weapon_01 and
    /// weapon_02 get their own entries; any name not listed keeps the base.
    /// </summary>
    void SetLayerSniper(MeshRenderer mesh)
    {
        string Name = mesh.gameObject.name;
        if (Name == "torso_01")
        {
            mesh.sortingOrder = variable - 2;
        }
        else if (Name == "shoulder_L_01")
        {
            mesh.sortingOrder = variable - 2;
        }
        else if (Name == "arm_L_01")
        {
            mesh.sortingOrder = variable - 1;
        }
        else if (Name == "thigh_L_01")
        {
            mesh.sortingOrder = variable - 2;
        }
        else if (Name == "calf_L_01")
        {
            mesh.sortingOrder = variable - 3;
        }
        else if (Name == "thigh_R_01")
        {
            mesh.sortingOrder = variable - 2;
        }
        else if (Name == "calf_R_01")
        {
            mesh.sortingOrder = variable - 3;
        }
        else if (Name == "shoulder_R_01")
        {
            mesh.sortingOrder = variable - 1;
        }
        else if (Name == "hand_R_01")
        {
            mesh.sortingOrder = variable + 1;
        }
        else if (Name == "weapon_02")
        {
            mesh.sortingOrder = variable + 1;
        }
        else if (Name == "weapon_01")
        {
            mesh.sortingOrder = variable + 1;
        }
        else if (Name == "pelvis_01")
        {
            mesh.sortingOrder = variable - 1;
        }
        else
        {
            // Every unlisted part draws at the base value, behind anything at +1 and in front of
            // negative offsets.
            mesh.sortingOrder = variable;
        }
    }
    /// <summary>
    /// The Gunner table: the same part names as Sniper except the weapons and pelvis_01, with
    /// torso_01 at base-1; hand_R_01 is the only part drawn in front, at base+1.
    /// </summary>
    void SetLayerGunner(MeshRenderer mesh)
    {
        string Name = mesh.gameObject.name;
        if (Name == "torso_01")
        {
            mesh.sortingOrder = variable - 1;
        }
        else if (Name == "shoulder_L_01")
        {
            mesh.sortingOrder = variable - 2;
        }
        else if (Name == "arm_L_01")
        {
            mesh.sortingOrder = variable - 1;
        }
        else if (Name == "thigh_L_01")
        {
            mesh.sortingOrder = variable - 2;
        }
        else if (Name == "calf_L_01")
        {
            mesh.sortingOrder = variable - 3;
        }
        else if (Name == "thigh_R_01")
        {
            mesh.sortingOrder = variable - 2;
        }
        else if (Name == "calf_R_01")
        {
            mesh.sortingOrder = variable - 3;
        }
        else if (Name == "shoulder_R_01")
        {
            mesh.sortingOrder = variable - 1;
        }
        else if (Name == "hand_R_01")
        {
            mesh.sortingOrder = variable + 1;
        }
        else
        {
            mesh.sortingOrder = variable;
        }
    }

    /// <summary>
    /// Applies only to Gunner; each path is walked one named child at a time, and FindChild returns
    /// null when a name is missing, so a missing node throws on the next call.
    /// </summary>
    void BreakPart()
    {
        if (name == "Gunner") 
        {
            // pelvis_01 is nested under a node of the same name, and the inner one holds the
            // renderer.
            MeshRenderer pelvis = transform.FindChild("root").FindChild("pelvis").FindChild("pelvis_01").FindChild("pelvis_01").gameObject.GetComponent<MeshRenderer>();
            pelvis.sortingOrder = variable;

            MeshRenderer lArm = transform.FindChild("root").FindChild("pelvis")
                .FindChild("torso")
                    .FindChild("shoulder_L")
                        .FindChild("arm_L")
                            .FindChild("hand_L")
                                .FindChild("hand_L_01")
                                    .FindChild("hand_L_02").gameObject.GetComponent<MeshRenderer>();
            lArm.sortingOrder = variable;

            // The path names contain a space ("weapon_for _death") and must match the hierarchy
            // exactly.
            MeshRenderer weapon = transform.FindChild("root").FindChild("weapon_for _death").FindChild("weapon_for _death").FindChild("weapon_02").gameObject.GetComponent<MeshRenderer>();
            weapon.sortingOrder = variable;
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
