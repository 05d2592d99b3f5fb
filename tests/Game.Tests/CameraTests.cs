using System.Collections.Generic;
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

        // A run whose camera follows a two-segment DoubleTrack zone; the ball dies at the second
        // turn while the first, long segment still plays: the camera eases to its drop pose (5
        // high) and stays there (the end of the drop tween starts no further segment).
        [Fact]
        public void ADeathDuringADoubleTrackZoneHoldsTheDropPose()
        {
            RunTests.Start();
            TriggerMoveCamera zone = new GameObject("zone").AddComponent<TriggerMoveCamera>();
            zone.readedData = new MoveCameraData();
            zone.data.moveType = Trigger_MoveCameraType.DoubleTrack;
            zone.data.TrackData = new List<Trigger_MoveCameraTrackData> { new Trigger_MoveCameraTrackData { posTo = new Vector3(0, 6, 0), duration = 10f }, new Trigger_MoveCameraTrackData { posTo = new Vector3(0, 12, 0), duration = 0.5f } };
            EventDispatcher.Instance.InvokeTrigger(EventNameList.CameraForceMoveOpen, zone);
            PlayerLoop.Run(2.5f);
            RunTests.Click("HandleSprite");
            PlayerLoop.Run(4f);
            Assert.Equal(BallState.DropDie, Ball.theBall.CurrentState);
            PlayerLoop.Run(1f);
            Assert.Equal(5f, CameraManager.cameraManager.cameraShake.transform.position.y, 3);
        }

        // A Fixed camera zone met with the ball 8 along z: the camera turns to the zone's angles.
        [Fact]
        public void AFixedZoneTurnsTheCameraToItsAnglesWhereverTheBallIs()
        {
            RunTests.Start();
            TriggerMoveCamera zone = new GameObject("zone").AddComponent<TriggerMoveCamera>();
            zone.readedData = new MoveCameraData { moveSpeed = 100f, rotateSpeed = 60f, toPos = new Vector3(0, 5, -5), lookAtPos = new Vector3(30, 0, 0) };
            zone.data.moveType = Trigger_MoveCameraType.Fixed;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.CameraForceMoveOpen, zone);
            PlayerLoop.Run(0.5f);
            Near(new Vector3(30, 0, 0), CameraManager.cameraManager.cameraShake.transform.localEulerAngles);
        }

        // A jump tile queued for its colours while the shader queue waits on an inactive shade
        // is taken at once by its own queue.
        [Fact]
        public void TheUVQueueRunsBesideAWaitingShaderQueue()
        {
            ChangeColorList colours = new ChangeColorList();
            GameObject idle = new GameObject("idle");
            idle.SetActive(false);
            colours.DoQueueShader(idle.AddComponent<changeShader>());
            colours.DoQueueUV(new GameObject("tile").AddComponent<NormalTile>());
            PlayerLoop.Run(0.5f);
            Assert.Empty(colours.listQueueUV);
        }

        // The fog materials by height: a height within 4 of a kept bucket, above or below, takes
        // that bucket's material; one further off gets its own, its fog start raised by the
        // height. The pool of one material serves one call, then new materials follow.
        [Fact]
        public void FogMaterialsAreSharedWithinFourOfAKeptHeight()
        {
            GameObject go = new GameObject("launcher");
            go.SetActive(false);
            GameLauncher._gameLancher = go.AddComponent<GameLauncher>();
            Material fog = GameLauncher._gameLancher.tempMat = new Material(Resources.Load<Material>("FogTest"));
            fog.SetFloat("_FogYStartPos", 1f);
            ChangeShaderList shaders = new ChangeShaderList();
            Material at1000 = shaders.ChangeShader(1000, "mask", fog);
            Material at2000 = shaders.ChangeShader(2000, "mask", fog);
            Assert.Same(at2000, shaders.ChangeShader(2003, "mask", fog));
            Assert.Same(at1000, shaders.ChangeShader(997, "mask", fog));
            Assert.Equal(501f, shaders.ChangeShader(500, "mask", fog).GetFloat("_FogYStartPos"));
            System.Reflection.MethodInfo temp = typeof(ChangeShaderList).GetMethod("GetTempMat", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.NotSame(temp.Invoke(shaders, new object[] { fog }), temp.Invoke(shaders, new object[] { fog }));
        }
    }
}
