using UnityEngine;

public class AnimationSpeedController : StateMachineBehaviour {
	public bool isHideWhenFinishAnimation;
	public float speed;
	public bool needToEye;
	public float eyeDuration;
	public bool finishToDaiji;
	private float _tick;
	private float _eyeTick;
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.speed = speed;
		_tick = 0;
	}
	
	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		_tick += Time.deltaTime;
		// Clip length over state speed is the real playback time: a 2 s clip at speed 2 finishes
		// after 1 s. Speed 0 makes this never fire. _tick restarts on state entry and after each
		// finish.
		if (_tick > animator.GetCurrentAnimatorClipInfo (0) [0].clip.length / speed) {
			_tick = 0;
			if (isHideWhenFinishAnimation) {
				animator.transform.parent.gameObject.SetActive (false);
			}
			if (finishToDaiji) {
				animator.SetTrigger ("daiji");
			}
		}
		if (needToEye) {
			_eyeTick  += Time.deltaTime;
			if (_eyeTick > eyeDuration) {
				_eyeTick = 0;
				animator.SetTrigger ("eye");
			}
		}
		
	}
	
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Restores normal speed so the next state does not inherit this one's.
		animator.speed = 1;
	}
}
