/*
 * Runs the menu scene from console input. One frame runs first so that every Start runs. Each line
 * is then split into words and matched by its first word and exact word count; any exception from
 * parsing or a script is printed, and the loop goes on until input ends.
 */
using System;
using System.Globalization;
using UnityEngine;

// Unity's part: loads the menu scene, runs its first frame, then turns each typed command into
// taps and frames.
MenuScene scene = new MenuScene();
scene.Frame();
string line;
while ((line = Console.ReadLine()) != null) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) {
        continue;
    }
    // Empty for a one-word line; every command that reads name requires two or three words.
    string name = words.Length > 1 ? words[1] : "";
    try {
        if (words[0] == "tap" && words.Length == 2) {
            if (!scene.Tap(name)) {
                Console.WriteLine("no button named " + name);
            }
        } else if (words[0] == "armour" && words.Length == 2) {
            scene.SelectArmour(int.Parse(name, CultureInfo.InvariantCulture));
        } else if ((words[0] == "show" || words[0] == "hide") && words.Length == 2) {
            GameObject found = scene.Find(name);
            if (found == null) {
                Console.WriteLine("no object named " + name);
            } else {
                // Only sets the flag; a behaviour that has not started gets Start in the next
                // frame that a tap or wait runs.
                found.SetActive(words[0] == "show");
            }
        } else if (words[0] == "wait" && words.Length == 2) {
            scene.Wait(float.Parse(name, CultureInfo.InvariantCulture));
        } else if (words[0] == "price" && words.Length == 3) {
            // Seen by the next queryInventory; nothing is queried here.
            GoogleIAB.listedPrices[name] = words[2];
        } else if (words[0] == "look" && words.Length == 1) {
            foreach (string shown in scene.Screen()) {
                Console.WriteLine(shown);
            }
        } else {
            Console.WriteLine("unknown command: " + line.Trim() + " (tap NAME, armour N, show NAME, hide NAME, wait SECONDS, price PRODUCT PRICE, look)");
        }
    } catch (Exception error) {
        // Unity logs what a script throws and goes on.
        Console.WriteLine(error.GetType().Name + ": " + error.Message);
    }
}
