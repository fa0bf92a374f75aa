/// <summary>
/// Random.Range(0, 3) picks one, in the order the balls are coloured: blue, red, yellow.
/// </summary>
public enum KidslockBallType {
	Blue, Red, Yellow
}
