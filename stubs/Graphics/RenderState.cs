// Stands in for XNA 3.1's GraphicsDevice.RenderState. XNA 4.0 and MonoGame keep these settings
// in immutable state objects, so each setter that changes a value installs a new RasterizerState,
// DepthStencilState or BlendState on the device that differs from the current one only in it.
namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Every setting here can only be written, unlike XNA 3.1's RenderState, where each one could
    /// also be read back.
    /// </summary>
    public sealed class RenderState
    {
        private readonly GraphicsDevice device;

        internal RenderState(GraphicsDevice device)
        {
            this.device = device;
        }

        /// <summary>
        /// false installs BlendState.Opaque, true BlendState.NonPremultiplied (XNA 3.1's
        /// SourceAlpha/InverseSourceAlpha alpha blending).
        /// </summary>
        public bool AlphaBlendEnable
        {
            // Unlike XNA 3.1, where this flag only switched blending on or off and the blend
            // factors were separate settings, true here always installs NonPremultiplied and false
            // always installs Opaque, so any other blend state on the device is replaced.
            set { device.BlendState = value ? BlendState.NonPremultiplied : BlendState.Opaque; }
        }

        public CullMode CullMode
        {
            set
            {
                if (device.RasterizerState.CullMode == value)
                    return;
                RasterizerState state = CopyRasterizerState();
                state.CullMode = value;
                device.RasterizerState = state;
            }
        }

        public FillMode FillMode
        {
            set
            {
                if (device.RasterizerState.FillMode == value)
                    return;
                RasterizerState state = CopyRasterizerState();
                state.FillMode = value;
                device.RasterizerState = state;
            }
        }

        public bool DepthBufferWriteEnable
        {
            set
            {
                DepthStencilState old = device.DepthStencilState;
                if (old.DepthBufferWriteEnable == value)
                    return;
                DepthStencilState state = new DepthStencilState();
                state.DepthBufferEnable = old.DepthBufferEnable;
                state.DepthBufferWriteEnable = value;
                state.DepthBufferFunction = old.DepthBufferFunction;
                state.StencilEnable = old.StencilEnable;
                state.StencilFunction = old.StencilFunction;
                state.StencilPass = old.StencilPass;
                state.StencilFail = old.StencilFail;
                state.StencilDepthBufferFail = old.StencilDepthBufferFail;
                state.TwoSidedStencilMode = old.TwoSidedStencilMode;
                state.CounterClockwiseStencilFunction = old.CounterClockwiseStencilFunction;
                state.CounterClockwiseStencilPass = old.CounterClockwiseStencilPass;
                state.CounterClockwiseStencilFail = old.CounterClockwiseStencilFail;
                state.CounterClockwiseStencilDepthBufferFail = old.CounterClockwiseStencilDepthBufferFail;
                state.StencilMask = old.StencilMask;
                state.StencilWriteMask = old.StencilWriteMask;
                state.ReferenceStencil = old.ReferenceStencil;
                device.DepthStencilState = state;
            }
        }

        private RasterizerState CopyRasterizerState()
        {
            RasterizerState old = device.RasterizerState;
            RasterizerState state = new RasterizerState();
            state.CullMode = old.CullMode;
            state.FillMode = old.FillMode;
            state.DepthBias = old.DepthBias;
            state.SlopeScaleDepthBias = old.SlopeScaleDepthBias;
            state.MultiSampleAntiAlias = old.MultiSampleAntiAlias;
            state.ScissorTestEnable = old.ScissorTestEnable;
            state.DepthClipEnable = old.DepthClipEnable;
            return state;
        }
    }

    public static class GraphicsDeviceRenderStateExtensions
    {
        extension(GraphicsDevice device)
        {
            public RenderState RenderState
            {
                get { return new RenderState(device); }
            }
        }
    }
}
