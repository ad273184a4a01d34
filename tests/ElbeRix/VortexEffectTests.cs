/*
 * Tests VortexEffect, an ImageEffectBase camera effect, by calling its non-public OnRenderImage
 * and material through reflection. A render sets the twist parameters on one material that is kept
 * across renders, binds the source as its main texture and leaves the destination active;
 * disabling the component destroys that material, and the next read gives a new one. Start
 * disables the effect when image effects are unsupported, when the shader is null, or when the
 * shader is not supported.
 */
using System.Reflection;
using UnityEngine;
using Tests.TestSupport;
using Xunit;

namespace Tests.ElbeRix
{
	[Collection(EngineCollection.Name)]
	public class VortexEffectTests
	{
		private static readonly MethodInfo s_Render = typeof(VortexEffect).GetMethod("OnRenderImage", BindingFlags.NonPublic | BindingFlags.Instance);
		private static readonly PropertyInfo s_Material = typeof(ImageEffectBase).GetProperty("material", BindingFlags.NonPublic | BindingFlags.Instance);

		private static VortexEffect AddEffect(Shader shader)
		{
			var effect = new GameObject("Camera").AddComponent<VortexEffect>();
			effect.shader = shader;
			// One frame is run after setting the shader so that Start has made its checks before
			// the caller reads enabled.
			EngineRuntime.RunFrame();
			return effect;
		}

		[Fact]
		public void RenderDistortsThroughOneMaterialUntilDisabled()
		{
			EngineTest.Reset();
			SystemInfo.supportsImageEffects = true;
			var effect = AddEffect(Shader.Find("Hidden/Twist Effect"));
			Assert.True(effect.enabled);
			var source = new RenderTexture(64, 64, 0);
			var destination = new RenderTexture(64, 64, 0);

			s_Render.Invoke(effect, new object[] { source, destination });
			var material = (Material)s_Material.GetValue(effect);
			// _Angle is stored in radians, 50 degrees times Deg2Rad.
			Assert.Equal(50 * Mathf.Deg2Rad, material.GetFloat("_Angle"));
			Assert.Equal(0.5f, material.GetFloat("_CenterX"));
			Assert.Equal(0.4f, material.GetFloat("_RadiusY"));
			Assert.Same(source, material.mainTexture);
			Assert.Same(destination, RenderTexture.active);
			Assert.Equal(HideFlags.HideAndDontSave, material.hideFlags);
			s_Render.Invoke(effect, new object[] { source, destination });
			Assert.Same(material, s_Material.GetValue(effect));

			effect.enabled = false;
			// This uses UnityEngine.Object's == overload, which is true for a destroyed object
			// even though the reference still exists.
			Assert.True(material == null);
			Assert.NotSame(material, s_Material.GetValue(effect));
		}

		[Fact]
		public void StartDisablesTheEffectWithoutImageEffectsOrAUsableShader()
		{
			EngineTest.Reset();
			SystemInfo.supportsImageEffects = false;
			Assert.False(AddEffect(Shader.Find("Hidden/Twist Effect")).enabled);

			SystemInfo.supportsImageEffects = true;
			Assert.False(AddEffect(null).enabled);
			var unsupported = Shader.Find("Hidden/Unsupported");
			// The shader is found but marked unsupported, so this case turns on the support check
			// alone, not on a null shader.
			unsupported.isSupported = false;
			Assert.False(AddEffect(unsupported).enabled);
		}
	}
}
