using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "Level" (DerbyMainScript loads it for a result): the race. Ten horses ("Horse Jockey 1" to
    /// "10") with their position markers run their lanes at the speeds SpeedManager sets; the camera
    /// follower runs beside them past the camera triggers, which switch the cameras and arm the
    /// recording trigger and the finish (EndTrigger); the replay then runs with its result trigger,
    /// and ReplayScript loads "Derby" again. The triggers are trigger boxes the horses and the camera
    /// follower (colliders with a Rigidbody) run into.
    /// </summary>
    public static class DerbyRaceScene
    {
        public const string Name = "Level";

        /// <summary>
        /// The track along z: a lane's first point is Start ahead of its horse, then the five
        /// segments SpeedManager times (its dist: straight, turn in 33 parts, straight, turn in 30
        /// parts, straight), then a run-out. A horse's distance covered at the end of the fifth
        /// segment is the segments' sum, Finish, where the finish line is.
        /// </summary>
        const float Start = 40f, RunOut = 600f, LaneWidth = 12f;
        static readonly float[] Segments = { 1249f, 769f, 1326f, 721f, 1276f };
        static readonly int[] Parts = { 1, 33, 1, 30, 1 };
        static float Finish { get { return Segments[0] + Segments[1] + Segments[2] + Segments[3] + Segments[4]; } }

        public static void Build()
        {
            Ui.Make("EventSystem", null).AddComponent<EventSystem>();
            GameObject sound = new GameObject("SoundManager");
            SoundManager soundManager = sound.AddComponent<SoundManager>();
            soundManager.soundGate = sound.AddComponent<AudioSource>();
            soundManager.soundHorse = new GameObject("HorseSound").AddComponent<AudioSource>();
            soundManager.soundAudience = new GameObject("AudienceSound").AddComponent<AudioSource>();
            soundManager.soundClap = sound.AddComponent<AudioSource>();

            GameObject track = new GameObject("Track");
            GameObject[] horses = new GameObject[10];
            GameObject[] markers = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                Transform lane = Lane("Lane" + (i + 1), track.transform, i * LaneWidth, RunOut);
                horses[i] = Horse("Horse Jockey " + (i + 1), track.transform, lane);
                horses[i].tag = "HorseJockey" + (i + 1);
                markers[i] = new GameObject("Horse Jockey " + (i + 1));
                markers[i].transform.SetParent(Ui.Make("Marker" + (i + 1), track.transform).transform, false);
                markers[i].transform.position = new Vector3(i * LaneWidth, 0f, 0f);
                markers[i].AddComponent<PathFollowingPosition>().lane = lane;
            }

            // The cameras; the first one is on at the start.
            GameObject[] cams = new GameObject[7];
            for (int i = 0; i < cams.Length; i++)
            {
                cams[i] = new GameObject("Camera" + i);
                cams[i].AddComponent<Camera>();
                cams[i].SetActive(i == 0);
            }
            GameObject finalCam = new GameObject("FinalCamera");
            finalCam.AddComponent<Camera>();
            finalCam.SetActive(false);

            // The start gate, one small gate a lane, opened by the camera follower; the first horse
            // through Trigger1 takes it away.
            GameObject gate = new GameObject("Gate");
            GateScript gateScript = gate.AddComponent<GateScript>();
            gateScript.smallGates = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                gateScript.smallGates[i] = new GameObject("SmallGate" + (i + 1));
                gateScript.smallGates[i].transform.SetParent(gate.transform, false);
                gateScript.smallGates[i].transform.position = new Vector3(i * LaneWidth, 0f, Start / 2);
            }

            GameObject cameraFollow = new GameObject("CameraFollowObject");
            cameraFollow.transform.position = new Vector3(4.5f * LaneWidth, 0f, 0f);
            cameraFollow.AddComponent<BoxCollider>();
            cameraFollow.AddComponent<Rigidbody>();
            CameraFollower follower = cameraFollow.AddComponent<CameraFollower>();
            follower.lane = Lane("CameraLane", track.transform, 4.5f * LaneWidth, RunOut * 5);
            follower.gate = follower.objGate = gate;
            follower.camAnim = cams[0];
            cams[0].AddComponent<Animator>();
            cams[0].AddComponent<MainCameraAnimation>();

            BuildPositions(horses, markers, out GameObject posUi, out PositionManagerScript positions);
            ResultManager results = BuildResults(out GameObject replayUi, out GameObject resultPanel);

            GameObject speed = new GameObject("Speed Manager");
            speed.SetActive(false);
            SpeedManager speedManager = speed.AddComponent<SpeedManager>();
            speedManager.horseJ1 = horses[0];
            speedManager.horseJ2 = horses[1];
            speedManager.horseJ3 = horses[2];
            speedManager.horseJ4 = horses[3];
            speedManager.horseJ5 = horses[4];
            speedManager.horseJ6 = horses[5];
            speedManager.horseJ7 = horses[6];
            speedManager.horseJ8 = horses[7];
            speedManager.horseJ9 = horses[8];
            speedManager.horseJ10 = horses[9];
            speedManager.horsePosition = markers;
            speedManager.horseJ2Position = markers[1];
            speedManager.horseJ3Position = markers[2];
            speedManager.horseJ4Position = markers[3];
            speedManager.horseJ5Position = markers[4];
            speedManager.horseJ6Position = markers[5];
            speedManager.horseJ7Position = markers[6];
            speedManager.horseJ8Position = markers[7];
            speedManager.horseJ9Position = markers[8];
            speedManager.horseJ10Position = markers[9];
            speedManager.cameraFollow = cameraFollow;
            speedManager.RMObj = results;
            speedManager.objPosUI = posUi;
            resultPanel.GetComponent<ResultMenu>().speedManager = speed;

            // The replay: ReplayScript records the speeds from the recording trigger on and plays
            // them back from there; its result trigger marks the first three through it.
            GameObject replay = new GameObject("ReplayManager");
            ReplayScript replayScript = replay.AddComponent<ReplayScript>();
            replayScript.horseJ1 = replayScript.hor1 = horses[0];
            replayScript.horseJ2 = horses[1];
            replayScript.horseJ3 = horses[2];
            replayScript.horseJ4 = horses[3];
            replayScript.horseJ5 = horses[4];
            replayScript.horseJ6 = horses[5];
            replayScript.horseJ7 = horses[6];
            replayScript.horseJ8 = horses[7];
            replayScript.horseJ9 = horses[8];
            replayScript.horseJ10 = horses[9];
            replayScript.resultPanel = resultPanel;
            replayScript.replayUI = replayUi;
            replayScript.cam5 = cams[5].transform;
            replayScript.CameraFollower1 = cameraFollow;

            // The triggers along the track (z of the box's near side, its depth).
            float seg3 = Start + Segments[0] + Segments[1] + Segments[2];
            Trigger("Trigger1", Start + 60f, 40f).AddComponent<Trigger1Script>().gate = gate;
            CameraTrigger1Script t1 = Trigger("CameraTrigger1", Start + 600f, 40f).AddComponent<CameraTrigger1Script>();
            t1.cam0 = cams[0];
            t1.cam1 = cams[1];
            CameraTrigger2Script t2 = Trigger("CameraTrigger2", Start + Segments[0] + 300f, 40f).AddComponent<CameraTrigger2Script>();
            t2.cam1 = cams[1];
            t2.cam2 = cams[2];
            CameraTrigger3Script t3 = Trigger("CameraTrigger3", Start + Segments[0] + Segments[1] + 300f, 40f).AddComponent<CameraTrigger3Script>();
            t3.cam2 = cams[2];
            t3.cam3 = cams[3];
            CameraTrigger4Script t4 = Trigger("CameraTrigger4", seg3 + 100f, 40f).AddComponent<CameraTrigger4Script>();
            t4.cam3 = cams[3];
            t4.cam4 = cams[4];
            CameraTrigger5Script t5 = Trigger("CameraTrigger5", seg3 + Segments[3] + 100f, 40f).AddComponent<CameraTrigger5Script>();
            t5.cam4 = cams[4];
            t5.cam5 = cams[5];
            CameraTrigger6Script t6 = Trigger("CameraTrigger6", seg3 + Segments[3] + 600f, 40f).AddComponent<CameraTrigger6Script>();
            t6.cam5 = cams[5];
            t6.cam6 = cams[6];
            t4.cam5Trigger = t5.gameObject;

            RecordingTrigger recording = Trigger("RecordingTrigger", Finish - 400f, 40f).AddComponent<RecordingTrigger>();
            recording.ReplayObj = replayScript;
            replayScript.RecordTrigger = t4.recordingTrigger = recording.gameObject;
            ReplayResultScript replayResult = Trigger("ReplayResult", Finish - 380f, 20f).AddComponent<ReplayResultScript>();
            replayResult.objPosition = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                replayResult.objPosition[i] = Ui.Make("ReplayPosition" + (i + 1), replayUi.transform);
                Ui.Label("Place", replayResult.objPosition[i].transform, new[] { "1st", "2nd", "3rd" }[i]);
                replayResult.objPosition[i].SetActive(false);
            }
            replayScript.ReplayResult = replayResult.gameObject;

            EndTrigger end = Trigger("EndTrigger", Finish, 40f).AddComponent<EndTrigger>();
            end.resultManager = results.gameObject;
            end.positionManager = positions.gameObject;
            end.replayManager = replay;
            end.replayUi = replayUi;
            end.posUi = posUi;
            end.cam6 = cams[6];
            end.finalCam = finalCam;
            t4.endTrigger = end.gameObject;
            t4.endLine = new GameObject("EndLine");
            t4.endLine.transform.position = new Vector3(4.5f * LaneWidth, 0f, Start + Finish);
            foreach (GameObject armed in new[] { t5.gameObject, recording.gameObject, replayResult.gameObject, end.gameObject, t4.endLine })
            {
                armed.SetActive(false);
            }
            speed.SetActive(true);
        }

        // A lane's points at x: the start point, the ends of the segments' parts, then the run-out.
        static Transform Lane(string name, Transform parent, float x, float runOut)
        {
            Transform lane = new GameObject(name).transform;
            lane.SetParent(parent, false);
            float z = Start;
            Point(lane, x, z);
            for (int s = 0; s < Segments.Length; s++)
            {
                for (int p = 0; p < Parts[s]; p++)
                {
                    z += Segments[s] / Parts[s];
                    Point(lane, x, z);
                }
            }
            Point(lane, x, z + runOut);
            return lane;
        }

        static void Point(Transform lane, float x, float z)
        {
            GameObject point = new GameObject("Point" + lane.childCount);
            point.transform.SetParent(lane, false);
            point.transform.position = new Vector3(x, 0f, z);
        }

        // A horse at its lane's start: PathFollowing with its Animator and two dust particles,
        // and a collider with a Rigidbody for the triggers.
        static GameObject Horse(string name, Transform parent, Transform lane)
        {
            GameObject horse = new GameObject(name);
            horse.transform.SetParent(parent, false);
            horse.transform.position = new Vector3(lane.GetChild(0).position.x, 0f, 0f);
            horse.AddComponent<Animator>();
            horse.AddComponent<BoxCollider>();
            horse.AddComponent<Rigidbody>();
            PathFollowing path = horse.AddComponent<PathFollowing>();
            path.lane = lane;
            path.p1 = new GameObject("Dust1");
            path.p1.transform.SetParent(horse.transform, false);
            path.p2 = new GameObject("Dust2");
            path.p2.transform.SetParent(horse.transform, false);
            return horse;
        }

        // A trigger box across every lane from z to z + depth.
        static GameObject Trigger(string name, float z, float depth)
        {
            GameObject go = new GameObject(name);
            go.transform.position = new Vector3(4.5f * LaneWidth, 0f, z + depth / 2);
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(12f * LaneWidth, 10f, depth);
            return go;
        }

        // The positions bar: a slot a place and a jersey a horse that PositionManagerScript moves
        // to its horse's place by the markers' distances.
        static void BuildPositions(GameObject[] horses, GameObject[] markers, out GameObject posUi, out PositionManagerScript positions)
        {
            posUi = Ui.Make("PositionsCanvas", null);
            positions = posUi.AddComponent<PositionManagerScript>();
            positions.horses = horses;
            positions.arrHorsePosition = markers;
            positions.positions = new RectTransform[10];
            positions.jerseyImages = new Image[10];
            for (int i = 0; i < 10; i++)
            {
                positions.positions[i] = (RectTransform)Ui.Make("Slot" + (i + 1), posUi.transform).transform;
                positions.positions[i].anchoredPosition = new Vector2(i * 60f, 0f);
                positions.jerseyImages[i] = Ui.Make("PositionJersey" + (i + 1), posUi.transform).AddComponent<Image>();
                positions.jerseyImages[i].sprite = new Sprite();
            }
        }

        // The jerseys of the ten horses, the replay's top three and the result panel's top three
        // with the draw's date and time (ResultMenu).
        static ResultManager BuildResults(out GameObject replayUi, out GameObject resultPanel)
        {
            GameObject canvas = Ui.Make("ResultCanvas", null);
            ResultManager results = canvas.AddComponent<ResultManager>();
            results.jerseyImages = new Image[10];
            Transform jerseys = Ui.Make("Jerseys", canvas.transform).transform;
            for (int i = 0; i < 10; i++)
            {
                results.jerseyImages[i] = Ui.Make("Jersey" + (i == 9 ? "Z" : (i + 1).ToString()), jerseys).AddComponent<Image>();
                results.jerseyImages[i].sprite = new Sprite();
                results.jerseyImages[i].sprite.name = "Jersey" + (i == 9 ? "Z" : (i + 1).ToString());
            }
            jerseys.gameObject.SetActive(false);
            replayUi = Ui.Make("ReplayUI", canvas.transform);
            Ui.Label("Title", replayUi.transform, "REPLAY");
            results.replaytopJersy1 = Ui.Make("ReplayFirst", replayUi.transform).AddComponent<Image>();
            results.replaytopJersy2 = Ui.Make("ReplaySecond", replayUi.transform).AddComponent<Image>();
            results.replaytopJersy3 = Ui.Make("ReplayThird", replayUi.transform).AddComponent<Image>();
            replayUi.SetActive(false);
            resultPanel = Ui.Make("ResultPanel", canvas.transform);
            results.topJersy1 = Ui.Make("First", resultPanel.transform).AddComponent<Image>();
            results.topJersy2 = Ui.Make("Second", resultPanel.transform).AddComponent<Image>();
            results.topJersy3 = Ui.Make("Third", resultPanel.transform).AddComponent<Image>();
            ResultMenu menu = resultPanel.AddComponent<ResultMenu>();
            menu.date = Ui.Label("Date", resultPanel.transform, "");
            menu.time = Ui.Label("Time", resultPanel.transform, "");
            resultPanel.SetActive(false);
            return results;
        }
    }
}
