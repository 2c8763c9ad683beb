using UnityEngine;

public class UIParticle : MonoBehaviour
{
	public float ScaleSize = 1;

	void Start()
	{
		if (Config.Instance.EnableRotate)
		{
			// 缩放比例 0.5625f 920 / 1636;
			ScaleSize = 0.5625f;

			ScaleParticleSystem();
		}
	}

	void ScaleParticleSystem()
	{
		var parts = gameObject.GetComponentsInChildren<ParticleSystem>(true);

		// in case no particle systems are present
		if (parts == null || parts.Length == 0)
			return;

		// store if the particle system is playing or not
		bool wasPlaying = false;

		bool isScale = false;

		foreach (ParticleSystem ps in parts)
		{
			if (ps == null)
				continue;


			wasPlaying = ps.isPlaying;

			// if so, stop it
			if (wasPlaying) ps.Stop();

			isScale = true;

			// Scale settings that increase size
			ps.startSize *= ScaleSize;
			ps.startSpeed *= ScaleSize;
			ps.startRotation *= ScaleSize;

			// if it was playing, resume playing with the new changes
			if (wasPlaying) ps.Play();
		}

		if (isScale) gameObject.transform.localScale *= ScaleSize;
	}
}
