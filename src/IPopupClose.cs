public interface IPopupClose {
	void ForceClose();
}
