using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CameraTests : SceneTest
    {
        [Fact]
        public void FollowKeepsTheCameraAtItsWorldOffsetFromTheTarget()
        {
            GameObject ball = new GameObject("ball");
            GameObject cam = new GameObject("cam");
            Follow follow = cam.AddComponent<Follow>();
            follow.target = ball.transform;
            follow.height = 5f;
            follow.distance = 10f;
            PlayerLoop.Tick(1f / 60f);
            Near(new Vector3(0, 5, -10), cam.transform.position);
            ball.transform.position = new Vector3(3, 1, 20);
            PlayerLoop.Run(1f);
            Near(new Vector3(3, 6, 10), cam.transform.position);
        }

        [Fact]
        public void MaskFadesUpToItsBoundThenSwitchesItselfAndTheBlurOff()
        {
            GameObject go = new GameObject("mask");
            go.SetActive(false);
            MeshRenderer mesh = go.AddComponent<MeshRenderer>();
            BlurBehind blur = go.AddComponent<BlurBehind>();
            CameraMask mask = go.AddComponent<CameraMask>();
            mask.m_mesh = mesh;
            mask.numMin = 0f;
            mask.numMax = 0.8f;
            mask.numTime = 1f;
            mesh.material.SetColor("_Color", new Color(1, 1, 1, 0));
            go.SetActive(true);
            mask.SetBool(true);
            PlayerLoop.Tick(0.1f);
            Assert.True(mask.enabled);
            Assert.InRange(mesh.material.GetColor("_Color").a, 0.07f, 0.09f);
            PlayerLoop.Run(1f);
            Assert.Equal(0.8f, mesh.material.GetColor("_Color").a, 3);
            Assert.False(mask.enabled);
            Assert.False(blur.enabled);
        }
    }
}
