/*
 * Rebuilds one mesh on every call, drawing one water cannon's drops as puddles and as a chained
 * tube. GenerateMesh walks the drop array as a ring from dropidx and skips drops from other
 * shooters or past their lifetime. Puddle drops become a flat, wobbling disc on the floor found by
 * a downward raycast; moving drops become hexagonal rings that are joined to the previous ring and
 * capped at each end of a run. setVert and addTri append to reused arrays and grow them when full,
 * and leftover triangle slots are zeroed before upload.
 */
using UnityEngine;

public class WaterBlob : MonoBehaviour {
	
	public const int SIDES = 6;
	public const int PUDDLE_SIDES = 14;
	
	private Mesh mesh;
	private Vector3[] _verts;
	private int[] _tris;
	private int _vertCnt, _triCnt;
	public float _dropifySpeed = 0.15f;
	public float _jetSize = 0.35f;
	public float _dropMaxSize = 0.7f;
	
	void Start () {
		mesh = new Mesh();
		MeshFilter filter = gameObject.AddComponent<MeshFilter>();
		filter.mesh = mesh;
		MeshRenderer renderer = gameObject.AddComponent <MeshRenderer>();
		renderer.receiveShadows = false;
		renderer.material = (Material)Resources.Load("WaterJet");
		
		// 12*7*3 is the index count for 84 triangles; vertices past _vertCnt are not cleared and
		// are still uploaded.
		_verts = new Vector3[44];
		_tris = new int[12*7*3];
	}
	
	public void GenerateMesh(WaterCannon source, Drop[] drops, int dropidx) {
		
		if(!mesh) return;
		
		mesh.Clear();
		// Lower bound for both spacing terms: with 0.7 it is about 1.43, so sz can be at most
		// 0.35/2.86, about 0.12.
		float min_max = 1f / _dropMaxSize;
			
		Drop nextD = null, prevD = null;
		int dropScan = 0;
		
		// Re-allocate the jet mesh
		_vertCnt = 0;
		_triCnt = 0;
		Vector3 delta = new Vector3();
		Vector3 dir = new Vector3();
		Ray ray = new Ray();
		// jetTail starting true makes the first jet drop open a tube with a head cap.
		bool jetHead = false, jetTail = true;
		
		while(dropScan < drops.Length) {
			int i = (dropidx+dropScan)%drops.Length;
			dropScan++;
			
			prevD = nextD;
			jetHead = jetTail;
			nextD = drops[i];
			if(nextD && nextD.shooter == source) {
				// Get the age to create the jet effect
				float ds = (nextD.timeToDie - Time.time) / nextD._lifeTime;
				if(ds >= 0) {
					// Find floor level underneath the drop
					float flr = -0.1f;
					ray.origin = nextD.transform.position;
					ray.direction = Vector3.down;
					RaycastHit ht;
					// Casts at most 1 unit down against layer mask 1; with no hit, the floor stays
					// at -0.1.
					if(Physics.Raycast(ray, out ht, 1f, 1)) {
						flr = ht.point.y;
					}
					
					if(nextD.isPuddle) {
						// Puddle effect
						float r = 0.05f + 0.7f * ds;
						int v0 = _vertCnt;
						
						delta.Set(nextD.transform.position.x, flr + 0.05f, nextD.transform.position.z);
						setVert(delta);
						
						int v = _vertCnt;
						for(int sp=0; sp<PUDDLE_SIDES; sp++) {
							float dm = r + r * Mathf.Sin(i + Time.time + sp + r) * 0.15f;
							float th = sp*2*Mathf.PI/PUDDLE_SIDES;
							delta.Set(nextD.transform.position.x + dm * Mathf.Cos(th), flr, 
								nextD.transform.position.z + dm * Mathf.Sin(th));
							setVert(delta);
						}
						
						for(int sp=0; sp<PUDDLE_SIDES; sp++) 
						{
							int sp2 = (sp+1)%PUDDLE_SIDES;
							addTri(v0, v+sp2, v+sp);
						}
						
						// Clearing nextD keeps the next drop from treating the puddle as its
						// previous link.
						nextD = null;
						
					} else {
						// Jet Effect ...
						int nextI = ((i+1)%drops.Length);
						Drop dN = drops[nextI];
						if(dN) {
							if(dN.timeToDie <= Time.time || dN.isPuddle || dN.shooter != source) dN = null;
						}
						if(prevD) {
							if(prevD.timeToDie <= Time.time || prevD.isPuddle) prevD = null;
						}
						
						float szP = 1f;
						float szN = 1f;
						if(prevD) {
							// A neighbour stays linked only if its squared distance is at most
							// _dropifySpeed times its squared speed: for example, speed 4 gives a
							// limit of 0.15*16 = 2.4.
							float spd = _dropifySpeed * prevD.rigidbody.velocity.sqrMagnitude;
							szN = nextD.transform.position.sqrDistanceTo(prevD.transform.position);
							if(szN > spd) {
								szN = 1;
								prevD = null;
							}
						}
						if(dN) {
							float spd = _dropifySpeed * dN.rigidbody.velocity.sqrMagnitude;
							szP = dN.transform.position.sqrDistanceTo(nextD.transform.position);
							if(szP > spd) {
								szP = 1;
								dN = null;
							}
						}
						
						if(szN < min_max) szN = min_max;
						if(szP < min_max) szP = min_max;
						
						// Closer neighbours give a thicker tube, and the collider radius follows
						// at 1.2 times that size.
						float sz = _jetSize / (szP + szN);
						((SphereCollider)nextD.collider).radius = 1.2f * sz;
						
						jetTail = dN == null;

						if(dN != null) {
							dir = dN.transform.position - nextD.transform.position;
							dir.Normalize();
							
						} else if(prevD != null) {
							dir = nextD.transform.position - prevD.transform.position;
							dir.Normalize();
							
						} else {
							dir.Set(1, 0, 0);
						}
						
						// Solve the end pcs
						if(!jetHead && !jetTail) {
							// Only interior rings shrink with age; head and tail rings keep their
							// full size.
							sz *= ds;
						}
						int v0=0;
						int v1=0;
						if(jetHead) {
							v0 = _vertCnt;
							setVert(nextD.transform.position, dir, -sz);
						}
						
						int v = _vertCnt;
						delta.Set(-sz * dir.z, 0, sz * dir.x);
						for(int sp=0; sp<SIDES; sp++) {
							Quaternion q = Quaternion.AngleAxis(sp*360/SIDES,dir);
							setVert(nextD.transform.position,q,delta);
						}
						
						if(jetTail) {
							v1 = _vertCnt;
							setVert(nextD.transform.position, dir, sz);
						}
						
						if(jetHead) {
							for(int sp=0; sp<SIDES; sp++) 
							{
								addTri(v0, v+((1+sp)%SIDES), v+sp);
							}
						} else {
							for(int sp=0; sp<SIDES; sp++) 
							{
								// With no head, this ring is stitched to the SIDES vertices
								// written just before it, which are the previous drop's ring.
								addTri(v+sp-SIDES, v+((1+sp)%SIDES), v+sp);
								addTri(v+sp-SIDES, v+((1+sp)%SIDES)-SIDES, v+((1+sp)%SIDES));
							}
						}

						if(jetTail) {
							for(int sp=0; sp<SIDES; sp++) {
								addTri(v+sp, v+((1+sp)%SIDES), v1);
							}
							nextD = null;
						}
					}
					
				} else {
					nextD = null;
				}
				
			} else {
				nextD = null;
			}
		}
		
		// Cleanup mesh data, removing unreferenced things etc
		for(int i=_triCnt; i<_tris.Length; i++) {
			_tris[i] = 0;
		}
		
		mesh.vertices = _verts;
		mesh.triangles = _tris;
		mesh.RecalculateNormals();
	}
	
	private void addTri(int v0, int v1, int v2)
	{
		// Grows by one triangle at a time, as setVert grows by one vertex.
		if(_tris.Length <= _triCnt) {
			System.Array.Resize(ref _tris, _tris.Length+3);
		}
		_tris[_triCnt++] = v0;
		_tris[_triCnt++] = v1;
		_tris[_triCnt++] = v2;
	}
	
	private void setVert(Vector3 pt, Quaternion rot, Vector3 delta) {
		if(_verts.Length <= _vertCnt) {
			System.Array.Resize(ref _verts, _verts.Length+1);
		}
		_verts[_vertCnt] = pt + rot*delta;
		_vertCnt++;
	}
	
	private void setVert(Vector3 pt, Vector3 delta, float radius) {
		if(_verts.Length <= _vertCnt) {
			System.Array.Resize(ref _verts, _verts.Length+1);
		}
		_verts[_vertCnt].x = pt.x + radius*delta.x;
		_verts[_vertCnt].y = pt.y + radius*delta.y;
		_verts[_vertCnt].z = pt.z + radius*delta.z;
		_vertCnt++;
	}
	
	private void setVert(Vector3 pt) {
		if(_verts.Length <= _vertCnt) {
			System.Array.Resize(ref _verts, _verts.Length+1);
		}
		_verts[_vertCnt].x = pt.x;
		_verts[_vertCnt].y = pt.y;
		_verts[_vertCnt].z = pt.z;
		_vertCnt++;
	}
	
}
