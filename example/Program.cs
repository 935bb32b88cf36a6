// Plays Unity's part: builds one scene of the four scripts and sends them Awake and Start; then
// each input line "Script Method" presses that button, and one frame passes after it. When the input
// ends, the scene closes and the scripts get OnDestroy.
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;

if (args.Contains("consent")) PlayerPrefs.SetInt("PR#1#GDPR23", 1);
MonoBehaviour[] scene = { new AdManager(), new AdsManager(), new Banner(), new Rate() };
Send("Awake");
Send("Start");
for (string line; (line = Console.ReadLine()) != null;)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	MonoBehaviour script = words.Length == 2 ? scene.FirstOrDefault(s => s.GetType().Name == words[0]) : null;
	MethodInfo button = script?.GetType().GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes);
	if (button == null) Console.WriteLine("no such button: " + line);
	else button.Invoke(script, null);
	AdService.DeliverPending();
	Send("Update");
}
Send("OnDestroy");

void Send(string message)
{
	foreach (MonoBehaviour script in scene)
		script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(script, null);
}
