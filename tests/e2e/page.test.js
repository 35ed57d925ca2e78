// Starts the App as the README does, on another port, and tries its scripts and styles in Chromium.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { spawn } = require('node:child_process');
const fs = require('node:fs');
const path = require('node:path');
const { chromium } = require('playwright-core');

const url = 'http://127.0.0.1:5081';
let server;
let browser;

before(async () => {
    server = spawn('dotnet', ['run', '--project', path.join(__dirname, '../../RandomImage.App'), '--urls', url],
        { detached: true, stdio: 'ignore' });
    for (let i = 0; i < 150; i++) {
        try {
            if ((await fetch(url)).ok) break;
        } catch (e) {
        }
        await new Promise(resolve => setTimeout(resolve, 2000));
    }
    browser = await chromium.launch({
        executablePath: '/usr/bin/chromium',
        args: ['--no-sandbox', '--disable-gpu', '--disable-background-networking', '--disable-component-update'],
    });
});

after(async () => {
    await browser?.close();
    process.kill(-server.pid);
});

test('save downloads a PNG of the picture, under a bar of Material icons', async () => {
    const page = await browser.newPage({ acceptDownloads: true });
    await page.goto(url);
    await page.waitForSelector('svg.ri-svg > *');

    const download = page.waitForEvent('download');
    await page.click('text=save');
    const file = await (await download).path();

    assert.deepStrictEqual([...fs.readFileSync(file).subarray(1, 4)], [...Buffer.from('PNG')]);
    assert.ok(await page.evaluate(() => {
        const canvas = document.querySelector('canvas');
        return canvas.getContext('2d').getImageData(0, 0, canvas.width, canvas.height).data.some(v => v !== 0);
    }));
    assert.ok(await page.evaluate(() => [...document.fonts].some(f => f.family === 'Material Icons' && f.status === 'loaded')));
});

test('a section header opens and closes its Material fields', async () => {
    const page = await browser.newPage();
    await page.goto(url + '/Configuration');
    const field = page.locator('#Count-min');
    await page.waitForSelector('.mdc-switch');
    assert.ok(!(await field.isVisible()));

    await page.click('text=General');
    await field.waitFor({ state: 'visible' });
    assert.match(await page.locator('.mdc-floating-label >> nth=0').getAttribute('class'), /float-above/);

    await page.click('text=General');
    await field.waitFor({ state: 'hidden' });
});
