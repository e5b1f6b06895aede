/*
 * Awake publishes this instance as the static m_fileReader and stores m_id as Globals.m_gameIndex
 * on every load. Only the first Awake, guarded by Globals.fileread, creates the connectivity
 * canvas and keyboard prefabs and copies that index's address, ports and report link into Globals.
 * ReadFilePC separately loads a text file into fileLines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Random = UnityEngine.Random;
#pragma warning disable 618

using DG.Tweening;

public class FileReader : MonoBehaviour {
    public List<string> fileLines;
    
    public GameObject objConnectivity;
    public GameObject keyboard;
    public int m_id;
    public bool boolMobile = true;

    public int mkeyVal;
    public static FileReader m_fileReader;
    private void Awake()
    {
        m_fileReader = this;
        Globals.m_gameIndex = m_id;
        // Later Awake calls still change the game index, but the endpoint values set from the
        // first index are kept.
        if (Globals.fileread)
        {
            return;
        }

        Globals.fileread = true;

        // The prefabs are looked up by their clone names so that a copy already in the scene is
        // not created a second time.
        if (GameObject.Find("CanvasServer(Clone)") == null)
        {
            Instantiate(objConnectivity);
        }

        if (GameObject.Find("Keyboard(Clone)") == null)
        {
            Instantiate(keyboard);
        }


        // m_gameIndex must be a valid index into Globals.socketList.
        Globals.IP = Globals.socketList[Globals.m_gameIndex].ip;
        print(Globals.IP);
        Globals.ServerPort = Globals.socketList[Globals.m_gameIndex].server_port;
        Globals.KRDBPort = Globals.socketList[Globals.m_gameIndex].krdb_port;
        Globals.ReportLink = Globals.socketList[Globals.m_gameIndex].reportLink;
    }

    public void ReadFilePC(string filename)
    {
        StreamReader f = File.OpenText(filename);

        string content = f.ReadToEnd();
        // Splitting on '\n' leaves any '\r' at the end of each line, and a trailing newline adds
        // an empty last entry.
        fileLines = content.Split('\n').ToList();

        f.Close();
    }

    void start()
    {
    }
}
