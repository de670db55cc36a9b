/*
 * Models one node of an undirected pipe graph: it holds a list of neighbours and a gas colour, and
 * setting the colour floods it depth-first to every node it can reach. Link and UnLink keep the
 * neighbour lists symmetric by making the reverse call in one-way mode. After its neighbours are
 * handled, each node in the flood notifies its attached body, if it has one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CybeRix.Controls
{
    /// <summary>
    /// <para>管道节点，GridDiagramMap会根据这些节点创建GridDiagramPipe.</para>
    /// </summary>
    [Serializable]
    public class PipeNode
    {
        #region Fields

        /// <summary>
        /// Stays white until it is set or copied from a neighbour during a spread.
        /// </summary>
        private Color _gas = Color.White;

        private IPipeBody _body;
        private int _level = 0;
        private bool _blocked = false;
        private PIPE_DIR _dir = PIPE_DIR.UNDEFINE;
        /// <summary>
        /// True while SpreadGas is running on this node, which marks it as part of the current
        /// path.
        /// </summary>
        private bool _spreading = false;

        #endregion

        #region Properties

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public bool Blocked
        {
            get { return _blocked; }
            set { _blocked = value; }
        }

        private List<PipeNode> _connectedP = new List<PipeNode>();
        public List<PipeNode> ConnectedP
        {
            get { return _connectedP; }
            set { _connectedP = value; }
        }

        public string Name { get; set; }

        public PIPE_DIR Dir
        {
            get { return _dir; }
            set { _dir = value; }
        }
        public Color Gas
        {
            get
            {
                return _gas;
            }
            set
            {
                // Goes through ChangeGas, so an assignment both stores the colour and floods it.
                ChangeGas(value);
            }
        }

        #endregion

        #region Public methods

        public void SetBody(IPipeBody body)
        {
            this._body = body;
        }

        public void Link(PipeNode p, bool singleWay = false)
        {
            try
            {
                if (!ConnectedP.Contains(p))
                    ConnectedP.Add(p);

                // The reverse call passes singleWay as true, so the neighbour adds this node
                // without calling back, and the exchange stops after one round trip.
                if (!singleWay)
                    p.Link(this, true);
            }
            catch
            {
            }
        }

        public void UnLink(PipeNode p, bool singleWay = false)
        {
            try
            {
                if (ConnectedP.Contains(p))
                    ConnectedP.Remove(p);
                if (!singleWay)
                    p.UnLink(this, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 与所有相邻节点断开链接
        /// </summary>
        public void UnLinkAll()
        {
            // Counts down because each UnLink removes an entry, and counting up would skip the
            // item that shifts into the freed index.
            for (int i = ConnectedP.Count - 1; i >= 0; i--)
            {
                UnLink(ConnectedP[i]);
            }
        }

        /// <summary>
        /// Changes only this node, and neither the neighbours nor the body hear of it.
        /// </summary>
        public void SetGasWithoutSpread(Color color)
        {
            _gas = color;
        }

        /// <summary>
        /// <para>保证节点数值的对称性</para>
        /// </summary>
        /// <param name="node">上一步的对象</param>
        public void SpreadGas(PipeNode node = null)
        {
            // A node that is still spreading lies on the current path, so the colour has come
            // round a closed loop; going on would circle it forever.
            if (_spreading)
                return;
            _spreading = true;
            try
            {
                // With a chain A-B-C, setting A to red makes B copy red from A and then C copy it
                // from B.
                if (node != null)
                    _gas = node.Gas;

                for (int i = 0; i < ConnectedP.Count; i++)
                {
                    // Skips the caller, which already holds this colour.
                    if (ConnectedP[i] == node)
                        continue;

                    ConnectedP[i].SpreadGas(this);
                }


                // The body is told only after the neighbours finish, so the farthest nodes report
                // first.
                if (_body != null) _body.OnNodeChanged(this);
            }
            catch
            {
            }
            finally
            {
                // Clearing the flag here lets later spreads reach this node again, even after an
                // exception.
                _spreading = false;
            }
        }

        #endregion

        #region Private methods

        void ChangeGas(Color value)
        {
            try
            {
                _gas = value;
                SpreadGas();
            }
            catch
            {
            }
        }

        #endregion
    }
}
