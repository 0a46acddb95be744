// Stand-in for the DOTween tweening package: the namespace only, since the scripts name it and call nothing in it.
namespace DG.Tweening { }
