using System;
using UnityEngine;

/// <summary>
/// Walks the player by the move pad, turned by the camera's heading, jumps when asked and turns
/// the camera pivot by the camera pad. ConChara2 hands over the pads and the camera in its init.
/// </summary>
[Serializable]
public class CameraRelativeControl : MonoBehaviour
{
	public Transform cameraPivot;

	public Transform cameraTransform;

	public CharacterController character;

	public RittaiKidou rittaiKidouChash;

	public bool canJump;

	public float speed = 5f;

	public float jumpSpeed = 8f;

	public float rotationSpeed = 60f;

	private ConChara2 CC2chash;

	private float fallSpeed;

	public virtual void Start()
	{
		character = (CharacterController)GetComponent(typeof(CharacterController));
		CC2chash = (ConChara2)GetComponent(typeof(ConChara2));
		// Each level above 1 adds a step, as RittaiKidou.fixStatus does for the wire.
		speed = speed + (PlayerPrefs.GetInt("lvSpeed", 1) - 1) * 0.5f;
		jumpSpeed = jumpSpeed + (PlayerPrefs.GetInt("lvJump", 1) - 1) * 0.5f;
	}

	public virtual void Update()
	{
		// Copies run by another player never get the camera, so they are left alone.
		if (cameraTransform == null)
		{
			return;
		}
		// The pads' offsets from their resting places, at most 2 units each way.
		Vector3 pad = CC2chash.GUI_CharaCon.transform.position - CC2chash.GUI_CharaConPos;
		Vector3 rot = CC2chash.GUI_CameraCon.transform.position - CC2chash.GUI_CameraConPos;
		Vector3 heading = cameraTransform.forward;
		heading.y = 0;
		Vector3 move = Quaternion.LookRotation(heading) * new Vector3(pad.x, 0, pad.y) * speed;
		if (move.magnitude > 0.01f)
		{
			transform.rotation = Quaternion.LookRotation(move);
		}
		if (character.isGrounded)
		{
			fallSpeed = canJump ? jumpSpeed : 0;
		}
		// playerPosCon scales the fall: 0.7 in the open, -1 while the feet are on a building.
		fallSpeed = fallSpeed + Physics.gravity.y * rittaiKidouChash.playerPosCon * Time.deltaTime;
		character.Move((move + Vector3.up * fallSpeed) * Time.deltaTime);
		cameraPivot.Rotate(new Vector3(-rot.y, rot.x, 0) * rotationSpeed * Time.deltaTime);
	}
}
