/*
 * Sets the draw order of a grenade-throwing enemy's parts once, in Awake, in edit mode as well as
 * in play. The base order comes from the parent's SpounPosition.Layer. About thirty renderers are
 * found by fixed child paths starting at "root", each is stored in a field, and each is then given
 * a fixed offset from the base. The offsets run from base-5 (Tors) up to base+1 (Weapon3); lower
 * values draw behind. Start and Update do nothing, so changes to the hierarchy after Awake are not
 * picked up.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GrenaderLayer : MonoBehaviour
{
    /// <summary>
    /// Leg1 and Leg2 are the right and left feet, Leg3 and Leg4 the thighs, Leg5 the pelvis, Leg6
    /// and Leg7 the calves.
    /// </summary>
    public MeshRenderer Leg1;
    public MeshRenderer Leg2;
    public MeshRenderer Leg3;
    public MeshRenderer Leg4;
    public MeshRenderer Leg5;
    public MeshRenderer Leg6;
    public MeshRenderer Leg7;
    /// <summary>
    /// Tors is torso_01 and Tors1 is torso_02; Tors is the lowest of all parts.
    /// </summary>
    public MeshRenderer Tors;
    public MeshRenderer Tors1;
    /// <summary>
    /// Arms is the right shoulder, Arms1 the right arm, Arms2 the right hand; Arms5, Arms4 and
    /// Arms3 are the left shoulder, arm and hand.
    /// </summary>
    public MeshRenderer Arms;
    public MeshRenderer Arms1;
    public MeshRenderer Arms2;
    public MeshRenderer Arms3;
    public MeshRenderer Arms4;
    public MeshRenderer Arms5;
    /// <summary>
    /// hand_L_02 under the left hand; it is the only renderer checked for null before it is used.
    /// </summary>
    public MeshRenderer VulnerubleArm;
    /// <summary>
    /// GrenaderPart1 and GrenaderPart2 are shell meshes under the torso; GrenaderPart3 is hand_R_02
    /// under the right hand's hand_R_03 node.
    /// </summary>
    public MeshRenderer GrenaderPart1;
    public MeshRenderer GrenaderPart2;
    public MeshRenderer GrenaderPart3;
    /// <summary>
    /// Three smoke meshes directly under root, each three levels deep.
    /// </summary>
    public MeshRenderer Smoke;
    public MeshRenderer Smoke1;
    public MeshRenderer Smoke2;
    public MeshRenderer Head;
    /// <summary>
    /// Weapon and Weapon2 to Weapon5 sit under the left hand's weapon node, Weapon1 is shell_01
    /// under the right hand, and Weapon6 to Weapon8 are the right side's "_top" meshes.
    /// </summary>
    public MeshRenderer Weapon;
    public MeshRenderer Weapon1;
    public MeshRenderer Weapon2;
    public MeshRenderer Weapon3;
    public MeshRenderer Weapon4;
    public MeshRenderer Weapon5;
    public MeshRenderer Weapon6;
    public MeshRenderer Weapon7;
    public MeshRenderer Weapon8;
    public MeshRenderer Shadow;
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    public bool isDone;
    [SerializeField]
    private string name;
    /// <summary>
    /// Base sorting order; overwritten in Awake from the parent before any part is sorted.
    /// </summary>
    public int variable = 1;
    void Awake()
    {
        name = gameObject.name;
        // The parent must have a SpounPosition; otherwise this throws and no part gets a sorting
        // order.
        variable = transform.parent.GetComponent<SpounPosition>().Layer;

        name = gameObject.name;
        // Each path repeats a name at two levels (foot_R_01 inside foot_R_01), and the renderer is
        // on the inner node; FindChild returns null for a missing name, so the next call in the
        // chain throws.
        Leg1 = transform.FindChild("root").FindChild("pelvis").
            FindChild("thigh_R").FindChild("calf_R").
                FindChild("foot_R").FindChild("foot_R_01").
                    FindChild("foot_R_01").gameObject.GetComponent<MeshRenderer>();
        Leg2 = transform.FindChild("root").FindChild("pelvis").
                    FindChild("thigh_L").FindChild("calf_L").
                        FindChild("foot_L").FindChild("foot_L_01").
                            FindChild("foot_L_01").gameObject.GetComponent<MeshRenderer>();
        Leg3 = transform.FindChild("root").FindChild("pelvis").
                    FindChild("thigh_R").FindChild("thigh_R_01").
                        FindChild("thigh_R_01").gameObject.GetComponent<MeshRenderer>();
        Leg4 = transform.FindChild("root").FindChild("pelvis").
                    FindChild("thigh_L").FindChild("thigh_L_01").
                        FindChild("thigh_L_01").gameObject.GetComponent<MeshRenderer>();
        // Leg5 is the pelvis mesh, not a leg part.
        Leg5 = transform.FindChild("root").FindChild("pelvis").
                    FindChild("pelvis_01").FindChild("pelvis_01").gameObject.GetComponent<MeshRenderer>();
        Leg6 = transform.FindChild("root").FindChild("pelvis").
                    FindChild("thigh_R").FindChild("calf_R").
                        FindChild("calf_R_01").FindChild("calf_R_01").gameObject.GetComponent<MeshRenderer>();
        Leg7 = transform.FindChild("root").FindChild("pelvis").
                    FindChild("thigh_L").FindChild("calf_L").
                        FindChild("calf_L_01").FindChild("calf_L_01").gameObject.GetComponent<MeshRenderer>();
        Tors = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("torso_01").
                        FindChild("torso_01").gameObject.GetComponent<MeshRenderer>();
        Tors1 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("torso_02").
                        FindChild("torso_02").gameObject.GetComponent<MeshRenderer>();
        Arms1 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_R").
                        FindChild("arm_R").FindChild("arm_R_01").
                            FindChild("arm_R_01").gameObject.GetComponent<MeshRenderer>();
        Arms = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_R").
                        FindChild("shoulder_R_01").FindChild("shoulder_R_01").gameObject.GetComponent<MeshRenderer>();
        Arms2 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_R").
                        FindChild("arm_R").FindChild("hand_R").
                            FindChild("hand_R_03").FindChild("hand_R_03").gameObject.GetComponent<MeshRenderer>();
        Arms5 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_L").
                        FindChild("shoulder_L_01").FindChild("shoulder_L_01").gameObject.GetComponent<MeshRenderer>();
        Arms4 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_L").
                        FindChild("arm_L").FindChild("arm_L_01").
                            FindChild("arm_L_01").gameObject.GetComponent<MeshRenderer>();
        Arms3 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_L").
                        FindChild("arm_L").FindChild("hand_L").
                            FindChild("hand_L_01").FindChild("hand_L_01").gameObject.GetComponent<MeshRenderer>();
        Head = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("head").
                        FindChild("head_01").FindChild("head_01").gameObject.GetComponent<MeshRenderer>();
        Shadow = transform.FindChild("root").FindChild("shadow_01").FindChild("shadow_01").gameObject.GetComponent<MeshRenderer>();
        Weapon = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_L").
                        FindChild("arm_L").FindChild("hand_L").FindChild("weapon").
                            FindChild("weapon_01").FindChild("weapon_01").gameObject.GetComponent<MeshRenderer>();
        Weapon1 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_R").
                        FindChild("arm_R").FindChild("hand_R").FindChild("weapon_R").
                            FindChild("shell_01").FindChild("shell_01").gameObject.GetComponent<MeshRenderer>();
        Weapon2 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_L").
                        FindChild("arm_L").FindChild("hand_L").FindChild("weapon").FindChild("weapon_05").
                            FindChild("weapon_05").gameObject.GetComponent<MeshRenderer>();
        // The container is "weapon_2" and its child is "weapon_02"; the two names differ.
        Weapon3 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_L").
                        FindChild("arm_L").FindChild("hand_L").FindChild("weapon").FindChild("weapon_2").
                            FindChild("weapon_02").gameObject.GetComponent<MeshRenderer>();
        // The container "weapon_06" holds "weapon_03"; the names do not share a number.
        Weapon4 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_L").
                        FindChild("arm_L").FindChild("hand_L").FindChild("weapon").FindChild("weapon_06").
                            FindChild("weapon_03").gameObject.GetComponent<MeshRenderer>();
        Weapon5 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_L").
                        FindChild("arm_L").FindChild("hand_L").FindChild("weapon").FindChild("weapon_04").
                            FindChild("weapon_04").gameObject.GetComponent<MeshRenderer>();
        // A second arm_R_01 sits under arm_R_top; it is a different object from Arms1's arm_R_01.
        Weapon6 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_R").
                        FindChild("arm_R").FindChild("arm_R_top").
                            FindChild("arm_R_01").gameObject.GetComponent<MeshRenderer>();
        Weapon7 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_R").
                        FindChild("shoulder_R_top").FindChild("shoulder_R_01").gameObject.GetComponent<MeshRenderer>();
        Weapon8 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_R").
                        FindChild("arm_R").FindChild("hand_R").
                            FindChild("hand_R_top").FindChild("hand_R_03").gameObject.GetComponent<MeshRenderer>();
        // If any node on this path is missing, the chain throws before the null check below; that
        // check only covers a found node that has no MeshRenderer.
        VulnerubleArm = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_L").
                        FindChild("arm_L").FindChild("hand_L").
                            FindChild("hand_L_01").FindChild("hand_L_02").gameObject.GetComponent<MeshRenderer>();
        // Grenader
        GrenaderPart1 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shell_01").
                        FindChild("shell_3").FindChild("shell_2").FindChild("shell_01").gameObject.GetComponent<MeshRenderer>();
        GrenaderPart2 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shell_01").
                        FindChild("shell_02").FindChild("shell_1").FindChild("shell_01").gameObject.GetComponent<MeshRenderer>();
        GrenaderPart3 = transform.FindChild("root").FindChild("pelvis")
                    .FindChild("torso").FindChild("shoulder_R").
                        FindChild("arm_R").FindChild("hand_R").
                            FindChild("hand_R_03").FindChild("hand_R_02").gameObject.GetComponent<MeshRenderer>();
        // The three smoke paths differ only in their first two names; each ends in a smoke_01
        // node.
        Smoke = transform.FindChild("root").FindChild("smoke_01").FindChild("smoke_01").
                            FindChild("smoke_01").gameObject.GetComponent<MeshRenderer>();
        Smoke1 = transform.FindChild("root").FindChild("smoke_1").FindChild("smoke_1").
                            FindChild("smoke_01").gameObject.GetComponent<MeshRenderer>();
        Smoke2 = transform.FindChild("root").FindChild("smoke_2").FindChild("smoke_2").
                            FindChild("smoke_01").gameObject.GetComponent<MeshRenderer>();
        
        // Orders are assigned only after every lookup succeeds, so one failed lookup leaves all
        // parts unsorted. With a base of 10, the shell parts get 6, Weapon6 to Weapon8 get 10, and
        // GrenaderPart3 gets 8.
        GrenaderPart1.sortingOrder = variable - 4;
        GrenaderPart2.sortingOrder = variable - 4;
        GrenaderPart3.sortingOrder = variable - 2;
        Weapon6.sortingOrder = variable;
        Weapon7.sortingOrder = variable;
        Weapon8.sortingOrder = variable;
        Leg1.sortingOrder = variable - 3;
        Leg2.sortingOrder = variable - 3;
        Leg3.sortingOrder = variable - 3;
        Leg4.sortingOrder = variable - 3;
        Leg5.sortingOrder = variable - 2;
        // The calves, at base-4, draw behind the thighs and feet, at base-3.
        Leg6.sortingOrder = variable - 4;
        Leg7.sortingOrder = variable - 4;
        // Tors at base-5 is behind everything, and Tors1 at base-4 sits just in front of it.
        Tors.sortingOrder = variable - 5;
        Tors1.sortingOrder = variable - 4;
        // Unity's bool conversion is false for a null or destroyed renderer, so a missing
        // component is skipped.
        if (VulnerubleArm)
        {
            VulnerubleArm.sortingOrder = variable - 1;
        }
        // The right shoulder, at base, draws over the right arm (base-1) and the right hand
        // (base-2); on the left, the shoulder is the lowest of the three.
        Arms.sortingOrder = variable;
        Arms1.sortingOrder = variable - 1;
        Arms2.sortingOrder = variable - 2;
        Arms5.sortingOrder = variable - 3;
        Arms4.sortingOrder = variable - 2;
        Arms3.sortingOrder = variable - 2;
        Head.sortingOrder = variable - 3;
        Shadow.sortingOrder = variable - 3;
        Weapon.sortingOrder = variable - 1;
        Weapon1.sortingOrder = variable;
        Weapon2.sortingOrder = variable - 2;
        // Weapon3 is the only part above the base: with a base of 10 it gets 11 and draws over
        // everything else.
        Weapon3.sortingOrder = variable + 1;
        Weapon4.sortingOrder = variable;
        Weapon5.sortingOrder = variable;
        // The smoke shares base-3 with the shadow, the head and the feet.
        Smoke.sortingOrder = variable - 3;
        Smoke1.sortingOrder = variable - 3;
        Smoke2.sortingOrder = variable - 3;
    }
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }
}
