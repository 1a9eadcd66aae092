using UnityEngine;

/// <summary>
/// Soldier-only enemy that binds the soldier model and its root from the "Soldier" child, then lets
/// BasicEnemie.Start finish setup. FindPart collects sixteen mesh renderers from the bone hierarchy
/// into EnemiePart. The recolour, tint and death-fade loops in BasicEnemie use that list. Each path
/// must match the model's transform names exactly, including "thidh_L", or the chained FindChild
/// calls fail with a null reference.
/// </summary>
public class SoldierController : BasicEnemie 
{

	/// <summary>
	/// The fields are assigned before base.Start, because the base disables soldier and looks up
	/// child objects.
	/// </summary>
	public override void Start()
	{
		soldier = transform.FindChild("Soldier").gameObject;
		enemieChild = soldier.transform.FindChild("root").gameObject;
		anim = soldier.GetComponent<Animator>();
		base.Start();
	}	
	
	/// <summary>
	/// Replaces the list on each call, so repeated calls do not duplicate parts.
	/// </summary>
	public override void FindPart()
	{
		// Находим части
		EnemiePart = new System.Collections.Generic.List<MeshRenderer>();
		// Order matters: index 1, the left foot, supplies the alpha that DieAlphaChange copies to
		// all parts.
		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("thigh_R").FindChild("calf_R").FindChild("foot_R").
			FindChild("foot_R_01").FindChild("foot_R_01").GetComponent<MeshRenderer>());
		
		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("thidh_L").FindChild("calf_L").FindChild("foot_L").
			FindChild("foot_L_01").FindChild("foot_L_01").GetComponent<MeshRenderer>());
	
		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("thigh_R").FindChild("thigh_R_01").FindChild("thigh_R_01").GetComponent<MeshRenderer>());
		
		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("thidh_L").FindChild("thigh_L_01").FindChild("thigh_L_01").GetComponent<MeshRenderer>());	
	
		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("pelvis_01").FindChild("pelvis_01").GetComponent<MeshRenderer>());

		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("thigh_R").FindChild("calf_R").FindChild("calf_R_01").FindChild("calf_R_01").GetComponent<MeshRenderer>());
		
		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("thidh_L").FindChild("calf_L").FindChild("calf_L_01").FindChild("calf_L_01").GetComponent<MeshRenderer>());

		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("torso_01").FindChild("torso_01").GetComponent<MeshRenderer>());

		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").
			FindChild("arm_R").FindChild("arm_R_01").FindChild("arm_R_01").GetComponent<MeshRenderer>());

		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").
			FindChild("shoulder_R_01").FindChild("shoulder_R_01").GetComponent<MeshRenderer>());

		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_R").
			FindChild("arm_R").FindChild("hand_R").FindChild("hand_R_01").FindChild("hand_R_01").GetComponent<MeshRenderer>());
		
		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").
			FindChild("shoulder_L_01").FindChild("shoulder_L_01").GetComponent<MeshRenderer>());

		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").
			FindChild("arm_L").FindChild("arm_L_01").FindChild("arm_L_01").GetComponent<MeshRenderer>());
		
		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").
			FindChild("arm_L").FindChild("hand_L").FindChild("hand_L_01").FindChild("hand_L_01").GetComponent<MeshRenderer>());
		
		// The head renderer joins the list so it tints and fades with the body.
		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("head").FindChild("head_01").
			FindChild("head_01").GetComponent<MeshRenderer>());		

		// Second left-hand mesh, a sibling of hand_L_01 under hand_L, added last.
		EnemiePart.Add(transform.FindChild("Soldier").FindChild("root").FindChild("pelvis").FindChild("torso").FindChild("shoulder_L").
			FindChild("arm_L").FindChild("hand_L").FindChild("hand_L_01").FindChild("hand_L_02").GetComponent<MeshRenderer>());
	}
}
