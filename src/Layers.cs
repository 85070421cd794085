/// <summary>
/// Unity layer numbers used for physics masks and ignore-collision pairs.
/// </summary>
public class Layers {
	public enum LAYERS {
		piso = 8,
		pj = 9,
		enemigos = 10,
		zonasTriunfo = 11,
		balasPJ = 12
	}
}
