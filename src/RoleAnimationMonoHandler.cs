/// <summary>
/// Cycles a role's Root animation through five clips, each played once, and starts the next
/// whenever nothing is playing; a static helper plays one named clip once on any role.
/// </summary>
public class RoleAnimationMonoHandler : UnityEngine.MonoBehaviour {
	private UnityEngine.GameObject go_anim;
	private UnityEngine.Animation anim;
	private System.Int32 index;
	private System.String[] anims = new System.String[] { "leisure", "win", "run", "attack01", "attack02" };

	private void Start () {
		// Without a Root child, anim stays null and Update never plays anything.
		UnityEngine.Transform root = transform.FindChild("Root");
		if (root == null) {
			return;
		}
		go_anim = root.gameObject;
		anim = go_anim.GetComponent<UnityEngine.Animation>();
		PlayOnce(anims[index]);
		index++;
	}

	private void Update () {
		if (anim == null || anim.isPlaying) {
			return;
		}
		// PlayOnce skips a name with no clip, so nothing plays and the next frame moves on to the
		// following name.
		PlayOnce(anims[index]);
		index++;
		// Index 4 plays "attack02", becomes 5, then resets to 0.
		if (index > 4) {
			index = 0;
		}
	}

	private void PlayOnce (System.String animName) {
		UnityEngine.AnimationState state = anim[animName];
		if (state != null) {
			state.wrapMode = UnityEngine.WrapMode.Once;
			anim.Play(animName);
		}
	}

	public static void PlayRoleAnim3D (UnityEngine.GameObject roleGo, System.String animName) {
		if (roleGo == null) {
			return;
		}
		UnityEngine.Transform root = roleGo.transform.FindChild("Root");
		if (root == null) {
			return;
		}
		// Searches Root and its descendants, whereas Start reads Root only.
		UnityEngine.Animation animation = root.GetComponentInChildren(typeof(UnityEngine.Animation)) as UnityEngine.Animation;
		if (animation == null) {
			return;
		}
		UnityEngine.AnimationState state = animation[animName];
		if (state == null) {
			return;
		}
		state.wrapMode = UnityEngine.WrapMode.Once;
		animation.Play(animName);
	}
}
